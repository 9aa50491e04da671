namespace mshtml {
    
    
    /// <summary>
    /// The IHTMLDocument2 interface is a dual interface representing an HTML 
    /// document or the top-level container object for an HTML element.
    /// 
    /// </summary>
    [System.Runtime.InteropServices.Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    [System.Runtime.InteropServices.ComImport()]
    public interface IHTMLDocument2 : mshtml.IHTMLDocument {
        
        /// <summary>
        /// Retrieves the full URL of the file the document was loaded from.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1025)]
        string url {
            // Getter and setter carry the same dispatch id, so late-bound callers reach the same
            // COM property.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1025)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The URL is passed as a BSTR; setting it asks the document to navigate to that
            // address.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1025)]
            [param: System.Runtime.InteropServices.In]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }
}

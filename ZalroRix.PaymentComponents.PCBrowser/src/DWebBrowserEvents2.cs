/*
 * Declares a COM event interface that is called through IDispatch and is identified by the GUID in
 * its attribute. A .NET object implementing it can be hooked up as an event sink. The COM source
 * chooses which method to invoke by its DispId, not by its name, so each DispId must match the
 * source's dispatch id.
 */
using System.Runtime.InteropServices;

namespace ZalroRix.PaymentComponents.PCBrowser
{
    [ComImport]
    [Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface DWebBrowserEvents2
    {
        [DispId(105)]
        void CommandStateChange([In] long command, [In] bool enable);

        [DispId(259)]
        void DocumentComplete([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL);

        /// <summary>
        /// Both parameters are passed by reference, so a handler can hand back a window object in
        /// pDisp or set cancel to true, and the caller sees the change.
        /// </summary>
        [DispId(251)]
        void NewWindow2([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object pDisp, [In, Out] ref bool cancel);

        [DispId(264)]
        void WindowSetLeft(int Left);

        [DispId(265)]
        void WindowSetTop(int Top);

        [DispId(266)]
        void WindowSetWidth(int Width);

        [DispId(267)]
        void WindowSetHeight(int Height);
    }
}

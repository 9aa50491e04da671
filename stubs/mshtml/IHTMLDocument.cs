// Stand-in for the mshtml interop interface IHTMLDocument (base of XHelper's embedded IHTMLDocument2).
using System.Runtime.InteropServices;

namespace mshtml
{
    [ComImport]
    [Guid("626FC520-A41E-11CF-A731-00A0C9082637")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHTMLDocument
    {
    }
}

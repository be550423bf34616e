/*
 * Minimal COM interop view of the MSHTML document that extends IHTMLDocument with the body element
 * and the current selection, both marshalled as interfaces.
 */
namespace mshtml
{
    using System;
    using System.Runtime.InteropServices;

    [TypeIdentifier, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), ComImport]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        IHTMLElement body { [DispId(0x3ec)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        IHTMLSelectionObject selection { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x3f9)] get; }
    }
}

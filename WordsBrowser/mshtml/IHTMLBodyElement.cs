/*
 * COM interop view of the MSHTML body element, exposing only createTextRange, which returns an
 * IHTMLTxtRange.
 */
namespace mshtml
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("3050F1D8-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier]
    public interface IHTMLBodyElement
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x7dd)]
        IHTMLTxtRange createTextRange();
    }
}

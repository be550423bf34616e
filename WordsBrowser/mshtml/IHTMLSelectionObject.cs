/*
 * COM interop view of an MSHTML selection whose createRange result comes back as a late-bound
 * IDispatch object.
 */
namespace mshtml
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B"), ComImport, TypeIdentifier]
    public interface IHTMLSelectionObject
    {
        [DispId(0x3e9)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object createRange();
    }
}

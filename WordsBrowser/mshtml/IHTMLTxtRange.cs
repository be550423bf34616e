/*
 * Declares a COM interop view of an MSHTML text range, binding each member to its dispatch id so
 * managed code can read or replace a range's text, copy the range, select it or scroll to it, and
 * search in it.
 */
using System;
using System.Runtime.InteropServices;

namespace mshtml
{
	[ComImport]
	[Guid("3050F220-98B5-11CF-BB82-00AA00BDCE0B")]
	[TypeIdentifier]
	public interface IHTMLTxtRange
	{
		/// <summary>
		/// The getter and setter share one dispatch id and pass the text as a BSTR.
		/// </summary>
		string text
		{
			[DispId(1004)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1004)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1008)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IHTMLTxtRange duplicate();

		[DispId(1012)]
		void scrollIntoView([In] bool fStart = true);

		[DispId(1024)]
		void select();

		[DispId(1026)]
		void pasteHTML([In][MarshalAs(UnmanagedType.BStr)] string html);

		[DispId(1001)]
		void moveToElementText
			([In][MarshalAs(UnmanagedType.Interface)] IHTMLElement element);

		[DispId(1019)]
		bool findText([In][MarshalAs(UnmanagedType.BStr)] string String,
			[In] int Count = 1073741823, [In] int Flags = 0);
	}
}

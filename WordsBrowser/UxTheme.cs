using System.Runtime.InteropServices;

namespace WordsBrowser
{
	/// <summary>
	/// Provides access to the unmanaged DLL 'uxtheme.dll'. Used to set the theme of a control.
	/// </summary>
	public static class UxTheme
	{
		const string UxThemeDll = "uxtheme.dll";

		/// <summary>
		/// Returns an HRESULT, zero on success; both strings are marshalled as UTF-16.
		/// </summary>
		[DllImport(UxThemeDll)]
		public extern static int SetWindowTheme(System.IntPtr hWnd,
						[MarshalAs(UnmanagedType.LPWStr)]string pszSubAppName,
						[MarshalAs(UnmanagedType.LPWStr)]string pszSubIdList);
	}
}

using System;

namespace WordsBrowser
{
  /// <summary>
  /// Registry helpers for the web browser control feature settings.
  /// </summary>
  internal class RegistryHelper
  {
    public const string IE_KEY = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\";
    /// <summary>
    /// True only when the feature key exists and holds exactly this value for the file name. A
    /// missing value reads as uint.MaxValue, so it counts as correct only when that is the value
    /// asked for.
    /// </summary>
    public static bool IsKeyValueCorrect(string keyName, string fileName, UInt32 value)
    {
      using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(IE_KEY + keyName))
      {
        if (key == null) return false;
        var curValue = Convert.ToUInt32(key.GetValue(fileName, uint.MaxValue));
        return curValue == value;
      }
    }
    /// <summary>
    /// Creates the feature key under the current user if needed and writes the value as a DWORD,
    /// which is the type the browser control reads.
    /// </summary>
    public static void SetBrowserFeatureControlKey(string feature, string appName, uint value)
    {
      using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                IE_KEY + feature,
                Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree))
      {
        key.SetValue(appName, value, Microsoft.Win32.RegistryValueKind.DWord);
      }
    }

    /// <summary>
    /// Picks the emulation mode from the installed Internet Explorer major version. svcVersion is
    /// read before Version. If neither is present, uint.MaxValue is returned.
    /// </summary>
    public static UInt32 GetBrowserEmulationMode()
    {
      int ieVer = 7;
      using (Microsoft.Win32.RegistryKey ieKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
      @"SOFTWARE\Microsoft\Internet Explorer",
      Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree,
      System.Security.AccessControl.RegistryRights.QueryValues))
      {
        var value = ieKey.GetValue("svcVersion");
        if (null == value)
        {
          value = ieKey.GetValue("Version");
          if (null == value) return (UInt32.MaxValue);
        }

        // Only the part before the first dot is parsed, so "11.0.9600" gives 11. A part that fails
        // to parse sets ieVer to 0, which falls through to the default of 11000.
        int.TryParse(value.ToString().Split('.')[0], out ieVer);
      }

      // Any version not listed below, including 11 and higher, gets 11000.
      UInt32 mode = 11000; // Internet Explorer 11. Webpages are displayed in IE11 edge mode, regardless of the !DOCTYPE directive.
      switch (ieVer)
      {
        case 7:
          mode = 7000; // Webpages containing standards-based !DOCTYPE directives are displayed in IE7 Standards mode. Default value for applications hosting the WebBrowser Control.
          break;
        case 8:
          mode = 8000; // Webpages containing standards-based !DOCTYPE directives are displayed in IE8 mode. Default value for Internet Explorer 8
          break;
        case 9:
          mode = 9000; // Webpages containing standards-based !DOCTYPE directives are displayed in IE9 mode. Default value for Internet Explorer 9.
          break;
        case 10:
          mode = 10000; // Internet Explorer 10. Webpages containing standards-based !DOCTYPE directives are displayed in IE10 Standards mode. Default value for Internet Explorer 10.
          break;
      }

      return (mode);
    }
  }
}

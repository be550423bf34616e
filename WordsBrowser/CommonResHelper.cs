/*
 * Looks up localized button captions from the project resources by key. ResourceManager.GetString
 * returns null when the key is missing.
 */
using WordsBrowser.Properties;

namespace WordsBrowser
{
    internal static class CommonResHelper
    {
        public static string GetCancelButtonText()
        {
            return Resources.ResourceManager.GetString("btnCancelText");
        }

        public static string GetDeleteButtonText()
        {
            return Resources.ResourceManager.GetString("btnDeleteText");
        }
    }
}

using System;

namespace WordsBrowser.SiteHandlers
{
    /// <summary>
    /// Gives, for the name of a parser plug-in, the address of a word on that plug-in's site.
    /// </summary>
    public static class HandlerHelper
    {
        public static Func<string, string> GetHandler(string pluginName)
        {
            switch (pluginName)
            {
                case "Wiktionary":
                    return word => "https://en.wiktionary.org/wiki/" + Uri.EscapeDataString(word.Replace(' ', '_'));
                default:
                    throw new NotImplementedException(pluginName);
            }
        }
    }
}

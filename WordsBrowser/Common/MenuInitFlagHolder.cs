/*
 * Holds one IsInit flag, which is false until a caller sets it.
 */
namespace WordsBrowser.Common
{
    internal class MenuInitFlagHolder
    {
        public MenuInitFlagHolder()
        {
            IsInit = false;
        }

        public bool IsInit { get; set; }
    }
}

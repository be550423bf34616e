/*
 * Reads parts of a tab page by fixed child position: Controls[0] is the WebBrowser, Controls[1]
 * and Controls[2] form a bottom area whose visibility is toggled together, and Controls[2] is the
 * Panel.
 */
using System.Windows.Forms;

namespace WordsBrowser.Extensions
{
    internal static class TabControlHelper
    {
        public static WebBrowser GetBrowser(this Control tp)
        {
            return (WebBrowser)tp.Controls[0];
        }

        public static void SetBottomVisible(this Control tp)
        {
            SetBottomVisible(tp, true);
        }

        public static void SetBottomVisible(this Control tp, bool visible)
        {
            tp.Controls[1].Visible = visible;
            tp.Controls[2].Visible = visible;
        }

        public static bool IsBottomVisible(this Control tp)
        {
            // The only guarded accessor: a null control or one with no children counts as hidden.
            if (tp == null || tp.Controls.Count == 0)
                return false;

            return tp.Controls[1].Visible && tp.Controls[2].Visible;
        }

        public static Panel GetPanel(this Control tp)
        {
            return (Panel)tp.Controls[2];
        }
    }
}

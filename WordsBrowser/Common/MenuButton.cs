/*
 * Button that opens its ContextMenuStrip on a left mouse press and draws a small downward triangle
 * near its right edge. The menu appears at the press point, or at the button's bottom-left corner
 * (0, Height). The triangle uses ButtonShadow when the button is disabled. For example, a 100×30
 * button gets the points (86,14), (93,14) and (89,18).
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace WordsBrowser.Common
{
    public class MenuButton : Button
    {
        [DefaultValue(null)]
        public ContextMenuStrip Menu { get; set; }

        [DefaultValue(false)]
        public bool ShowMenuUnderCursor { get; set; }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);

            if (Menu != null && mevent.Button == MouseButtons.Left)
            {
                Point point;
                if (ShowMenuUnderCursor)
                    point = mevent.Location;
                else
                    point = new Point(0, Height);
                Menu.Show(this, point);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            int x = ClientRectangle.Width - 14;
            int y = ClientRectangle.Height / 2 - 1;
            Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.ButtonShadow;
            Point[] arrows = new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) };
            pevent.Graphics.FillPolygon(brush, arrows);
        }
    }
}

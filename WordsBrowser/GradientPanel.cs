/*
 * Paints a WinForms panel's background as a vertical gradient from TopColor at the top edge to
 * BottomColor at the bottom. It repaints on resize, on scroll, and when either color is set.
 * Exceptions thrown while painting are caught and ignored.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace WordsBrowser
{
  public class GradientPanel : Panel
  {
    private Color _topColor = Color.White;
    private Color _bottomColor = Color.WhiteSmoke;

    public GradientPanel()
      : base()
    {
      // The gradient is stretched over the full client height, so the whole area must be repainted
      // on every resize.
      this.ResizeRedraw = true;
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground(e);

      try
      {
        // An empty client rectangle is skipped before the gradient brush is built.
        if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
          return;

        using (LinearGradientBrush b = new LinearGradientBrush(
          this.ClientRectangle,
          this.TopColor,
          this.BottomColor,
          LinearGradientMode.Vertical))
        {
          e.Graphics.FillRectangle(b, this.ClientRectangle);
        }
      }
      catch (Exception) { }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      try
      {
        base.OnPaint(e);
      }
      catch (Exception) { }
    }

    public Color TopColor
    {
      get { return _topColor; }
      set { _topColor = value; Invalidate(); }
    }

    public Color BottomColor
    {
      get { return _bottomColor; }
      set { _bottomColor = value; Invalidate(); }
    }

    protected override void OnScroll(ScrollEventArgs se)
    {
      // Scrolling shifts pixels that were already drawn, so the whole panel is invalidated to
      // redraw the gradient across the visible area.
      this.Invalidate();

      base.OnScroll(se);
    }
  }
}

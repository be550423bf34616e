using System;
using System.Drawing;
using System.Windows.Forms;

namespace WordsBrowser.Extensions
{
  public static class FormHelper
  {
    /// <summary>
    /// Form is Location only.
    /// </summary>
    /// <param name="frm"></param>
    public static void LocationOnScreenLowerRightCorner(this Form frm)
    {
      var scr = Screen.FromPoint(frm.Location);

      // The screen is chosen from the form's current location, so the form stays on the monitor it
      // is already on.
      frm.Location = new Point(scr.WorkingArea.Right - frm.Width,
        scr.WorkingArea.Bottom - frm.Height);
    }

    /// <summary>
    /// Puts the two buttons at the bottom right of the dialog, as its Enter and Esc buttons. Call
    /// it after the dialog's content is added, so the content fills the room above them.
    /// </summary>
    public static void AddDialogButtons(this Form frm, Button accept, Button cancel)
    {
      var pnButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
      pnButtons.Controls.AddRange(new Control[] { cancel, accept });
      frm.Controls.Add(pnButtons);
      frm.AcceptButton = accept;
      frm.CancelButton = cancel;
    }

    /// <summary>
    /// Gets a size of sport area for current textbox value.
    /// </summary>
    /// <param name="txt"></param>
    public static Size GetTextBoxSize(this TextBox txt)
    {
      // Width is fixed to the textbox and height is unbounded, so the result gives the height the
      // wrapped text needs.
      var mySize = TextRenderer.MeasureText(txt.Text, txt.Font,
        new Size(txt.Width, Int32.MaxValue),
        TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl
        );
      return mySize;
    }
  }
}

/*
 * Shows a licence read from a rich-text file in a read-only box. The accept button returns OK and
 * the decline button returns Cancel. LoadFile runs in the constructor, so a missing or unreadable
 * file makes construction throw.
 */
using System.Drawing;
using System.Windows.Forms;
using WordsBrowser.Extensions;

namespace WordsBrowser
{
    /// <summary>
    /// Shows the licence text; OK accepts the licence, Cancel declines it.
    /// </summary>
    public class frmLicence : Form
    {
        public frmLicence(string licencePath)
        {
            var rtbLicence = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
            rtbLicence.LoadFile(licencePath, RichTextBoxStreamType.RichText);
            var btnAccept = new Button { Text = "Принимаю", DialogResult = DialogResult.OK, AutoSize = true };
            var btnDecline = new Button { Text = "Не принимаю", DialogResult = DialogResult.Cancel, AutoSize = true };

            Text = "Лицензионное соглашение";
            Size = new Size(600, 500);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(rtbLicence);
            this.AddDialogButtons(btnAccept, btnDecline);
        }
    }
}

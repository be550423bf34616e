/*
 * Dialog for editing a source's name that also shows its link as a clickable label. Load copies
 * the stored name into the text box and enables OK only while the text differs from it. Closing
 * with OK rejects empty text with a warning and keeps the dialog open. Otherwise the text is saved
 * to the stored name, which NameText then returns. Clicking the link raises ClickToLink for the
 * caller to handle. Callers construct the dialog with a name and link, show it, and read NameText
 * after an OK result.
 */
using System;

namespace WordsBrowser.Cards
{
    public class frmSourceCard : System.Windows.Forms.Form
    {

        /// <summary>
        /// Holds the constructor's name until a valid OK close overwrites it. With the
        /// parameterless constructor it stays null until then.
        /// </summary>
        private string _name;

        public string NameText
        {
            get { return _name; }
        }
        public string LinkText
        {
            get
            {
                return linkWordLink.Text;
            }
        }

        public event EventHandler ClickToLink;

        public frmSourceCard()
        {
            InitializeComponent();
            this.Icon = AK.Utility.Icons.GetIconFromBitmap(WordsBrowser.Properties.Resources.if_ilustracoes_04_11_1519786);
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent creates linkWordLink
        /// before its Text is assigned.
        /// </summary>
        public frmSourceCard(string name, string link)
            :this()
        {
            _name = name;
            linkWordLink.Text = link;
        }

        private void frmTag_Load(object sender, System.EventArgs e)
        {
            txtName.Text = _name;
            // The handler is attached after the initial assignment, so filling the box does not
            // fire it and OK stays disabled as the designer set it. With a name of "Oxford",
            // typing "Oxford2" enables OK and deleting the "2" disables it again.
            txtName.TextChanged += (s, e2) =>
                {
                    btnOk.Enabled = (txtName.Text != _name);

                };
        }

        private void frmTag_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Cancel and other non-OK closes skip validation and leave the stored name unchanged.
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (String.IsNullOrEmpty(txtName.Text))
                {
                    AK.WinForms.Messages.MsgBoxHelper.MsgExclam("Значение не может быть пустым!");
                    // Cancelling the close keeps the dialog open so the user can correct the empty
                    // value.
                    e.Cancel = true;
                    return;
                }

                _name = txtName.Text;
            }
        }

        private void linkWordLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            OnClickToLink(System.EventArgs.Empty);
        }

        protected virtual void OnClickToLink(System.EventArgs e)
        {
            // The null check covers the case where no handler has subscribed.
            if (ClickToLink != null)
            {
                ClickToLink(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSourceCard));
            this.imlButtons = new System.Windows.Forms.ImageList(this.components);
            this.pnBottom = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.linkWordLink = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.pnBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlButtons
            // 
            this.imlButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlButtons.ImageStream")));
            this.imlButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlButtons.Images.SetKeyName(0, "apply_2.ico");
            this.imlButtons.Images.SetKeyName(1, "error.ico");
            this.imlButtons.Images.SetKeyName(2, "galochka-check_16x16.png");
            // 
            // pnBottom
            // 
            this.pnBottom.Controls.Add(this.groupBox2);
            this.pnBottom.Controls.Add(this.button2);
            this.pnBottom.Controls.Add(this.btnOk);
            this.pnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnBottom.Location = new System.Drawing.Point(0, 66);
            this.pnBottom.Name = "pnBottom";
            this.pnBottom.Size = new System.Drawing.Size(332, 35);
            this.pnBottom.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(332, 4);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Dates to repeat";
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.ImageKey = "error.ico";
            this.button2.ImageList = this.imlButtons;
            this.button2.Location = new System.Drawing.Point(253, 8);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(70, 24);
            this.button2.TabIndex = 11;
            this.button2.Text = "     Выход";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.ImageKey = "galochka-check_16x16.png";
            this.btnOk.ImageList = this.imlButtons;
            this.btnOk.Location = new System.Drawing.Point(6, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 24);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "    Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(64, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(256, 20);
            this.txtName.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Заголовок";
            // 
            // linkWordLink
            // 
            this.linkWordLink.Location = new System.Drawing.Point(61, 50);
            this.linkWordLink.Name = "linkWordLink";
            this.linkWordLink.Size = new System.Drawing.Size(259, 13);
            this.linkWordLink.TabIndex = 9;
            this.linkWordLink.TabStop = true;
            this.linkWordLink.Text = "linkLabel1";
            this.linkWordLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWordLink_LinkClicked);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Ссылка";
            // 
            // frmSourceCard
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(332, 101);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.linkWordLink);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.pnBottom);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmSourceCard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Источник";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTag_FormClosing);
            this.Load += new System.EventHandler(this.frmTag_Load);
            this.pnBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal System.Windows.Forms.ImageList imlButtons;
        private System.Windows.Forms.Panel pnBottom;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txtName;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel linkWordLink;
        private System.Windows.Forms.Label label2;

        #endregion
    }
}

namespace WordsBrowser
{
    partial class ucTabManager
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.MainTabStrip = new AK.WinForms.Utility.Tabs.TabStrip();
            this.toolStripMenuItemAddFavor = new System.Windows.Forms.ToolStripMenuItem();
            this.closeTabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageSwitcher2 = new AK.WinForms.Utility.Tabs.TabPageSwitcher();
            this.MainTabStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTabStrip
            // 
            this.MainTabStrip.AllowDrop = true;
            this.MainTabStrip.AutoSize = false;
            this.MainTabStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddFavor,
            this.closeTabToolStripMenuItem,
            this.toolStripMenuItemCloseAll});
            this.MainTabStrip.Location = new System.Drawing.Point(0, 0);
            this.MainTabStrip.Name = "MainTabStrip";
            this.MainTabStrip.SelectedTab = null;
            this.MainTabStrip.Size = new System.Drawing.Size(595, 30);
            this.MainTabStrip.TabIndex = 6;
            this.MainTabStrip.Text = "tabStrip1";
            this.MainTabStrip.SelectedTabChanged += new System.EventHandler(this.MainTabStrip_SelectedTabChanged);
            this.MainTabStrip.SelectedTabChanging += new System.EventHandler<AK.WinForms.Utility.Tabs.TabStripCancelEventArgs>(this.MainTabStrip_SelectedTabChanging);
            this.MainTabStrip.SizeChanged += new System.EventHandler(this.MainTabStrip_SizeChanged);
            // 
            // toolStripMenuItemAddFavor
            // 
            this.toolStripMenuItemAddFavor.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripMenuItemAddFavor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemAddFavor.Image = global::WordsBrowser.Properties.Resources.if_bookmark_new_9207;
            this.toolStripMenuItemAddFavor.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuItemAddFavor.Name = "toolStripMenuItemAddFavor";
            this.toolStripMenuItemAddFavor.Size = new System.Drawing.Size(28, 20);
            this.toolStripMenuItemAddFavor.Text = "toolStripMenuItem1";
            this.toolStripMenuItemAddFavor.Click += new System.EventHandler(this.toolStripMenuItemAddFavor_Click);
            // 
            // closeTabToolStripMenuItem
            // 
            this.closeTabToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.closeTabToolStripMenuItem.AutoSize = false;
            this.closeTabToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.closeTabToolStripMenuItem.Image = global::WordsBrowser.Properties.Resources.CloseTab;
            this.closeTabToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.closeTabToolStripMenuItem.Name = "closeTabToolStripMenuItem";
            this.closeTabToolStripMenuItem.Size = new System.Drawing.Size(15, 16);
            this.closeTabToolStripMenuItem.Text = "Test";
            this.closeTabToolStripMenuItem.Click += new System.EventHandler(this.closeTabToolStripMenuItem_Click);
            // 
            // toolStripMenuItemCloseAll
            // 
            this.toolStripMenuItemCloseAll.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripMenuItemCloseAll.AutoSize = false;
            this.toolStripMenuItemCloseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItemCloseAll.Image = global::WordsBrowser.Properties.Resources._1485185345_mail_delete;
            this.toolStripMenuItemCloseAll.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuItemCloseAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemCloseAll.Name = "toolStripMenuItemCloseAll";
            this.toolStripMenuItemCloseAll.Size = new System.Drawing.Size(20, 20);
            this.toolStripMenuItemCloseAll.Text = "toolStripMenuItem1";
            this.toolStripMenuItemCloseAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuItemCloseAll.Click += new System.EventHandler(this.toolStripMenuItemCloseAll_Click);
            // 
            // tabPageSwitcher2
            // 
            this.tabPageSwitcher2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabPageSwitcher2.Location = new System.Drawing.Point(0, 27);
            this.tabPageSwitcher2.Name = "tabPageSwitcher2";
            this.tabPageSwitcher2.SelectedTabStripPage = null;
            this.tabPageSwitcher2.TabIndex = 0;
            this.tabPageSwitcher2.TabStrip = null;
            // 
            // ucTabManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainTabStrip);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ucTabManager";
            this.Size = new System.Drawing.Size(595, 376);
            this.MainTabStrip.ResumeLayout(false);
            this.MainTabStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private AK.WinForms.Utility.Tabs.TabPageSwitcher tabPageSwitcher2;
        private AK.WinForms.Utility.Tabs.TabStrip MainTabStrip;
        private System.Windows.Forms.ToolStripMenuItem closeTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCloseAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddFavor;
    }
}

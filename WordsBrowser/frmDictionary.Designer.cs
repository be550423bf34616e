namespace WordsBrowser
{
    partial class frmDictionary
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDictionary));
            this.pnBottom = new System.Windows.Forms.Panel();
            this.pnChangeSR = new System.Windows.Forms.Panel();
            this.btnChangeSR = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pnDelFromTraceable = new System.Windows.Forms.Panel();
            this.btnDelFromTraceable = new System.Windows.Forms.Button();
            this.pnDel = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.imlButtons = new System.Windows.Forms.ImageList(this.components);
            this.pnShow = new System.Windows.Forms.Panel();
            this.pnFindOnSites = new System.Windows.Forms.Panel();
            this.btnFindOnSite = new WordsBrowser.Common.MenuButton();
            this.toolStripDictFavorite = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButtonDictFind = new System.Windows.Forms.ToolStripSplitButton();
            this.btnRepeatSelWords = new System.Windows.Forms.Button();
            this.btnShowSelWords = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbTraceableType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbHosts = new System.Windows.Forms.ComboBox();
            this.pnRepeatType = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbRepeatType = new System.Windows.Forms.ComboBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ucFBWords = new AK.WinForms.Utility.UserControls.ucFindBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.selGrid = new SelGridControlDictWordLink();
            this.pnBottom.SuspendLayout();
            this.pnChangeSR.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnDelFromTraceable.SuspendLayout();
            this.pnDel.SuspendLayout();
            this.pnShow.SuspendLayout();
            this.pnFindOnSites.SuspendLayout();
            this.toolStripDictFavorite.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnRepeatType.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnBottom
            // 
            this.pnBottom.Controls.Add(this.pnChangeSR);
            this.pnBottom.Controls.Add(this.groupBox2);
            this.pnBottom.Controls.Add(this.btnClose);
            this.pnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnBottom.Location = new System.Drawing.Point(0, 401);
            this.pnBottom.Name = "pnBottom";
            this.pnBottom.Size = new System.Drawing.Size(679, 55);
            this.pnBottom.TabIndex = 1;
            // 
            // pnChangeSR
            // 
            this.pnChangeSR.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.pnChangeSR.BackColor = System.Drawing.SystemColors.Control;
            this.pnChangeSR.Controls.Add(this.btnChangeSR);
            this.pnChangeSR.Location = new System.Drawing.Point(495, 16);
            this.pnChangeSR.Name = "pnChangeSR";
            this.pnChangeSR.Size = new System.Drawing.Size(96, 37);
            this.pnChangeSR.TabIndex = 24;
            // 
            // btnChangeSR
            // 
            this.btnChangeSR.Location = new System.Drawing.Point(3, 6);
            this.btnChangeSR.Name = "btnChangeSR";
            this.btnChangeSR.Size = new System.Drawing.Size(92, 24);
            this.btnChangeSR.TabIndex = 0;
            this.btnChangeSR.Text = "Изменить";
            this.btnChangeSR.UseVisualStyleBackColor = true;
            this.btnChangeSR.Click += new System.EventHandler(this.btnChangeSR_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pnDelFromTraceable);
            this.groupBox2.Controls.Add(this.pnDel);
            this.groupBox2.Controls.Add(this.pnShow);
            this.groupBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(491, 56);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Действия с выделенными словами";
            // 
            // pnDelFromTraceable
            // 
            this.pnDelFromTraceable.BackColor = System.Drawing.SystemColors.Control;
            this.pnDelFromTraceable.Controls.Add(this.btnDelFromTraceable);
            this.pnDelFromTraceable.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnDelFromTraceable.Location = new System.Drawing.Point(317, 16);
            this.pnDelFromTraceable.Name = "pnDelFromTraceable";
            this.pnDelFromTraceable.Size = new System.Drawing.Size(172, 37);
            this.pnDelFromTraceable.TabIndex = 23;
            this.pnDelFromTraceable.Visible = false;
            // 
            // btnDelFromTraceable
            // 
            this.btnDelFromTraceable.Location = new System.Drawing.Point(3, 6);
            this.btnDelFromTraceable.Name = "btnDelFromTraceable";
            this.btnDelFromTraceable.Size = new System.Drawing.Size(164, 24);
            this.btnDelFromTraceable.TabIndex = 0;
            this.btnDelFromTraceable.Text = "Удалить из Отслеживаемых";
            this.btnDelFromTraceable.UseVisualStyleBackColor = true;
            this.btnDelFromTraceable.Click += new System.EventHandler(this.btnDelFromTraceable_Click);
            // 
            // pnDel
            // 
            this.pnDel.Controls.Add(this.btnDelete);
            this.pnDel.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnDel.Location = new System.Drawing.Point(225, 16);
            this.pnDel.Name = "pnDel";
            this.pnDel.Size = new System.Drawing.Size(92, 37);
            this.pnDel.TabIndex = 20;
            // 
            // btnDelete
            // 
            this.btnDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelete.ImageList = this.imlButtons;
            this.btnDelete.Location = new System.Drawing.Point(3, 6);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(88, 24);
            this.btnDelete.TabIndex = 15;
            this.btnDelete.Text = "Удалить ";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // imlButtons
            // 
            this.imlButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlButtons.ImageStream")));
            this.imlButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlButtons.Images.SetKeyName(0, "apply_2.ico");
            this.imlButtons.Images.SetKeyName(1, "error.ico");
            this.imlButtons.Images.SetKeyName(2, "1447859872_adept_update.ico");
            // 
            // pnShow
            // 
            this.pnShow.BackColor = System.Drawing.SystemColors.Control;
            this.pnShow.Controls.Add(this.pnFindOnSites);
            this.pnShow.Controls.Add(this.btnRepeatSelWords);
            this.pnShow.Controls.Add(this.btnShowSelWords);
            this.pnShow.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnShow.Location = new System.Drawing.Point(3, 16);
            this.pnShow.Name = "pnShow";
            this.pnShow.Size = new System.Drawing.Size(222, 37);
            this.pnShow.TabIndex = 16;
            // 
            // pnFindOnSites
            // 
            this.pnFindOnSites.Controls.Add(this.btnFindOnSite);
            this.pnFindOnSites.Controls.Add(this.toolStripDictFavorite);
            this.pnFindOnSites.Location = new System.Drawing.Point(92, 0);
            this.pnFindOnSites.Name = "pnFindOnSites";
            this.pnFindOnSites.Size = new System.Drawing.Size(41, 37);
            this.pnFindOnSites.TabIndex = 24;
            // 
            // btnFindOnSite
            // 
            this.btnFindOnSite.Image = global::WordsBrowser.Properties.Resources._1473952551_View;
            this.btnFindOnSite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFindOnSite.Location = new System.Drawing.Point(1, 6);
            this.btnFindOnSite.Name = "btnFindOnSite";
            this.btnFindOnSite.ShowMenuUnderCursor = true;
            this.btnFindOnSite.Size = new System.Drawing.Size(37, 24);
            this.btnFindOnSite.TabIndex = 12;
            this.toolTip1.SetToolTip(this.btnFindOnSite, "Найти выделенные слова на сайте...");
            this.btnFindOnSite.UseVisualStyleBackColor = true;
            this.btnFindOnSite.Click += new System.EventHandler(this.btnFindOnSite_Click);
            // 
            // toolStripDictFavorite
            // 
            this.toolStripDictFavorite.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.toolStripDictFavorite.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripDictFavorite.Enabled = false;
            this.toolStripDictFavorite.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonDictFind});
            this.toolStripDictFavorite.Location = new System.Drawing.Point(-42, 7);
            this.toolStripDictFavorite.Name = "toolStripDictFavorite";
            this.toolStripDictFavorite.Size = new System.Drawing.Size(44, 25);
            this.toolStripDictFavorite.TabIndex = 11;
            this.toolStripDictFavorite.Text = "toolStrip1";
            this.toolStripDictFavorite.Visible = false;
            // 
            // toolStripSplitButtonDictFind
            // 
            this.toolStripSplitButtonDictFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonDictFind.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonDictFind.Image")));
            this.toolStripSplitButtonDictFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonDictFind.Name = "toolStripSplitButtonDictFind";
            this.toolStripSplitButtonDictFind.Size = new System.Drawing.Size(32, 22);
            this.toolStripSplitButtonDictFind.Text = "Search";
            this.toolStripSplitButtonDictFind.ToolTipText = "Найти на сайте...";
            this.toolStripSplitButtonDictFind.DropDownOpening += new System.EventHandler(this.toolStripSplitButtonDictFind_DropDownOpening);
            // 
            // btnRepeatSelWords
            // 
            this.btnRepeatSelWords.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRepeatSelWords.ImageList = this.imlButtons;
            this.btnRepeatSelWords.Location = new System.Drawing.Point(134, 6);
            this.btnRepeatSelWords.Name = "btnRepeatSelWords";
            this.btnRepeatSelWords.Size = new System.Drawing.Size(88, 24);
            this.btnRepeatSelWords.TabIndex = 15;
            this.btnRepeatSelWords.Text = "Повторить";
            this.btnRepeatSelWords.UseVisualStyleBackColor = true;
            this.btnRepeatSelWords.Click += new System.EventHandler(this.btnRepeatSelWords_Click);
            // 
            // btnShowSelWords
            // 
            this.btnShowSelWords.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnShowSelWords.ImageList = this.imlButtons;
            this.btnShowSelWords.Location = new System.Drawing.Point(3, 6);
            this.btnShowSelWords.Name = "btnShowSelWords";
            this.btnShowSelWords.Size = new System.Drawing.Size(88, 24);
            this.btnShowSelWords.TabIndex = 14;
            this.btnShowSelWords.Text = "Показать";
            this.btnShowSelWords.UseVisualStyleBackColor = true;
            this.btnShowSelWords.Click += new System.EventHandler(this.btnShowSelWords_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.ImageKey = "error.ico";
            this.btnClose.ImageList = this.imlButtons;
            this.btnClose.Location = new System.Drawing.Point(591, 22);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 24);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "     Выход";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmbTraceableType);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cmbHosts);
            this.panel1.Controls.Add(this.pnRepeatType);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.ucFBWords);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(679, 37);
            this.panel1.TabIndex = 3;
            // 
            // cmbTraceableType
            // 
            this.cmbTraceableType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTraceableType.FormattingEnabled = true;
            this.cmbTraceableType.Location = new System.Drawing.Point(406, 6);
            this.cmbTraceableType.Name = "cmbTraceableType";
            this.cmbTraceableType.Size = new System.Drawing.Size(76, 22);
            this.cmbTraceableType.TabIndex = 14;
            this.cmbTraceableType.Visible = false;
            this.cmbTraceableType.SelectedIndexChanged += new System.EventHandler(this.cmbTraceableType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(485, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 14);
            this.label2.TabIndex = 13;
            this.label2.Text = "Хост";
            // 
            // cmbHosts
            // 
            this.cmbHosts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHosts.FormattingEnabled = true;
            this.cmbHosts.Location = new System.Drawing.Point(519, 6);
            this.cmbHosts.Name = "cmbHosts";
            this.cmbHosts.Size = new System.Drawing.Size(129, 22);
            this.cmbHosts.TabIndex = 12;
            this.cmbHosts.SelectedIndexChanged += new System.EventHandler(this.cmbHosts_SelectedIndexChanged);
            // 
            // pnRepeatType
            // 
            this.pnRepeatType.Controls.Add(this.label5);
            this.pnRepeatType.Controls.Add(this.cmbRepeatType);
            this.pnRepeatType.Location = new System.Drawing.Point(207, 2);
            this.pnRepeatType.Name = "pnRepeatType";
            this.pnRepeatType.Size = new System.Drawing.Size(193, 29);
            this.pnRepeatType.TabIndex = 11;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 14);
            this.label5.TabIndex = 10;
            this.label5.Text = "Тип повтора";
            // 
            // cmbRepeatType
            // 
            this.cmbRepeatType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRepeatType.DropDownWidth = 150;
            this.cmbRepeatType.FormattingEnabled = true;
            this.cmbRepeatType.Location = new System.Drawing.Point(80, 4);
            this.cmbRepeatType.Name = "cmbRepeatType";
            this.cmbRepeatType.Size = new System.Drawing.Size(110, 22);
            this.cmbRepeatType.TabIndex = 9;
            this.cmbRepeatType.SelectedIndexChanged += new System.EventHandler(this.cmbRepeatType_SelectedIndexChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.ImageKey = "1447859872_adept_update.ico";
            this.btnRefresh.ImageList = this.imlButtons;
            this.btnRefresh.Location = new System.Drawing.Point(651, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(25, 24);
            this.btnRefresh.TabIndex = 8;
            this.toolTip1.SetToolTip(this.btnRefresh, "Обновить");
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 14);
            this.label1.TabIndex = 7;
            this.label1.Text = "Поиск по слову";
            // 
            // ucFBWords
            // 
            this.ucFBWords.Location = new System.Drawing.Point(92, 8);
            this.ucFBWords.Name = "ucFBWords";
            this.ucFBWords.Size = new System.Drawing.Size(118, 25);
            this.ucFBWords.TabIndex = 6;
            // 
            // selGrid
            // 
            this.selGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selGrid.InSetSelection = false;
            this.selGrid.Location = new System.Drawing.Point(0, 37);
            this.selGrid.Name = "selGrid";
            this.selGrid.SelectedInfoVisible = true;
            this.selGrid.SelectManagerReinitialization = false;
            this.selGrid.Size = new System.Drawing.Size(679, 364);
            this.selGrid.Source = null;
            this.selGrid.TabIndex = 4;
            // 
            // frmDictionary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 456);
            this.Controls.Add(this.selGrid);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnBottom);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "frmDictionary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Словарь";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDictionary_FormClosing);
            this.Load += new System.EventHandler(this.frmDictionary_Load);
            this.pnBottom.ResumeLayout(false);
            this.pnChangeSR.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.pnDelFromTraceable.ResumeLayout(false);
            this.pnDel.ResumeLayout(false);
            this.pnShow.ResumeLayout(false);
            this.pnFindOnSites.ResumeLayout(false);
            this.pnFindOnSites.PerformLayout();
            this.toolStripDictFavorite.ResumeLayout(false);
            this.toolStripDictFavorite.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnRepeatType.ResumeLayout(false);
            this.pnRepeatType.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnBottom;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel1;
        private SelGridControlDictWordLink selGrid;
        private System.Windows.Forms.Label label1;
        private AK.WinForms.Utility.UserControls.ucFindBox ucFBWords;
        internal System.Windows.Forms.ImageList imlButtons;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnShowSelWords;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Panel pnShow;
        private System.Windows.Forms.Button btnRepeatSelWords;
        private System.Windows.Forms.ComboBox cmbRepeatType;
        private System.Windows.Forms.Panel pnRepeatType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel pnDel;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ComboBox cmbHosts;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnDelFromTraceable;
        private System.Windows.Forms.Button btnDelFromTraceable;
        private System.Windows.Forms.Panel pnFindOnSites;
        private WordsBrowser.Common.MenuButton btnFindOnSite;
        private System.Windows.Forms.ToolStrip toolStripDictFavorite;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonDictFind;
        private System.Windows.Forms.ComboBox cmbTraceableType;
        private System.Windows.Forms.Panel pnChangeSR;
        private System.Windows.Forms.Button btnChangeSR;
    }
}

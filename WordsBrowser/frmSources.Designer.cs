namespace WordsBrowser
{
    partial class frmSources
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSources));
            this.imlButtons = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ucFBWords = new AK.WinForms.Utility.UserControls.ucFindBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pnDel = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.pnShow = new System.Windows.Forms.Panel();
            this.btnShowSelWords = new System.Windows.Forms.Button();
            this.pnChangeSR = new System.Windows.Forms.Panel();
            this.btnChangeSR = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnBottom = new System.Windows.Forms.Panel();
            this.selGrid = new WordsBrowser.SelGridControlDictWordLink();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnDel.SuspendLayout();
            this.pnShow.SuspendLayout();
            this.pnChangeSR.SuspendLayout();
            this.pnBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlButtons
            // 
            this.imlButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlButtons.ImageStream")));
            this.imlButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlButtons.Images.SetKeyName(0, "apply_2.ico");
            this.imlButtons.Images.SetKeyName(1, "error.ico");
            this.imlButtons.Images.SetKeyName(2, "1447859872_adept_update.ico");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.ucFBWords);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(679, 37);
            this.panel1.TabIndex = 4;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.ImageKey = "1447859872_adept_update.ico";
            this.btnRefresh.ImageList = this.imlButtons;
            this.btnRefresh.Location = new System.Drawing.Point(587, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(89, 24);
            this.btnRefresh.TabIndex = 8;
            this.btnRefresh.Text = "      Обновить";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 14);
            this.label1.TabIndex = 7;
            this.label1.Text = "Поиск по заголовку";
            // 
            // ucFBWords
            // 
            this.ucFBWords.Location = new System.Drawing.Point(115, 8);
            this.ucFBWords.Name = "ucFBWords";
            this.ucFBWords.Size = new System.Drawing.Size(145, 25);
            this.ucFBWords.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pnDel);
            this.groupBox2.Controls.Add(this.pnShow);
            this.groupBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox2.Location = new System.Drawing.Point(3, 7);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(198, 56);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Действия с выделенными словами";
            // 
            // pnDel
            // 
            this.pnDel.Controls.Add(this.btnDelete);
            this.pnDel.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnDel.Location = new System.Drawing.Point(100, 16);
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
            // pnShow
            // 
            this.pnShow.BackColor = System.Drawing.SystemColors.Control;
            this.pnShow.Controls.Add(this.btnShowSelWords);
            this.pnShow.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnShow.Location = new System.Drawing.Point(3, 16);
            this.pnShow.Name = "pnShow";
            this.pnShow.Size = new System.Drawing.Size(97, 37);
            this.pnShow.TabIndex = 16;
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
            // pnChangeSR
            // 
            this.pnChangeSR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnChangeSR.BackColor = System.Drawing.SystemColors.Control;
            this.pnChangeSR.Controls.Add(this.btnChangeSR);
            this.pnChangeSR.Location = new System.Drawing.Point(487, 23);
            this.pnChangeSR.Name = "pnChangeSR";
            this.pnChangeSR.Size = new System.Drawing.Size(98, 37);
            this.pnChangeSR.TabIndex = 22;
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
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.ImageKey = "error.ico";
            this.btnClose.ImageList = this.imlButtons;
            this.btnClose.Location = new System.Drawing.Point(591, 27);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 24);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "     Выход";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // pnBottom
            // 
            this.pnBottom.Controls.Add(this.groupBox2);
            this.pnBottom.Controls.Add(this.pnChangeSR);
            this.pnBottom.Controls.Add(this.btnClose);
            this.pnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnBottom.Location = new System.Drawing.Point(0, 392);
            this.pnBottom.Name = "pnBottom";
            this.pnBottom.Size = new System.Drawing.Size(679, 64);
            this.pnBottom.TabIndex = 23;
            // 
            // selGrid
            // 
            this.selGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selGrid.InSetSelection = false;
            this.selGrid.Location = new System.Drawing.Point(0, 37);
            this.selGrid.Name = "selGrid";
            this.selGrid.SelectedInfoVisible = true;
            this.selGrid.SelectManagerReinitialization = false;
            this.selGrid.Size = new System.Drawing.Size(679, 355);
            this.selGrid.Source = null;
            this.selGrid.TabIndex = 24;
            // 
            // frmSources
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 456);
            this.Controls.Add(this.selGrid);
            this.Controls.Add(this.pnBottom);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "frmSources";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Источники";
            this.Load += new System.EventHandler(this.frmSources_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.pnDel.ResumeLayout(false);
            this.pnShow.ResumeLayout(false);
            this.pnChangeSR.ResumeLayout(false);
            this.pnBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        internal System.Windows.Forms.ImageList imlButtons;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label label1;
        private AK.WinForms.Utility.UserControls.ucFindBox ucFBWords;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel pnChangeSR;
        private System.Windows.Forms.Button btnChangeSR;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel pnDel;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Panel pnShow;
        private System.Windows.Forms.Button btnShowSelWords;
        private System.Windows.Forms.Panel pnBottom;
        private SelGridControlDictWordLink selGrid;
    }
}

namespace WordsBrowser
{
	partial class ucDictionary
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dgv = new System.Windows.Forms.DataGridView();
			this.contextMenuStripWord = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addTraceableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pnDetails = new System.Windows.Forms.Panel();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
			this.contextMenuStripWord.SuspendLayout();
			this.pnDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// dgv
			// 
			this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dgv.BackgroundColor = System.Drawing.Color.White;
			this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgv.ContextMenuStrip = this.contextMenuStripWord;
			this.dgv.Location = new System.Drawing.Point(3, 0);
			this.dgv.Name = "dgv";
			this.dgv.Size = new System.Drawing.Size(146, 350);
			this.dgv.TabIndex = 12;
			this.dgv.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgv_CellContextMenuStripNeeded);
			this.dgv.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgv_CellFormatting);
			this.dgv.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellLeave);
			this.dgv.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_CellMouseUp);
			this.dgv.SelectionChanged += new System.EventHandler(this.dgv_SelectionChanged);
			this.dgv.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseClick);
			// 
			// contextMenuStripWord
			// 
			this.contextMenuStripWord.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.addTraceableToolStripMenuItem});
			this.contextMenuStripWord.Name = "contextMenuStripWord";
			this.contextMenuStripWord.Size = new System.Drawing.Size(228, 26);
			// 
			// addTraceableToolStripMenuItem
			// 
			this.addTraceableToolStripMenuItem.Name = "addTraceableToolStripMenuItem";
			this.addTraceableToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.addTraceableToolStripMenuItem.Text = "Добавить в отслеживаемые";
			this.addTraceableToolStripMenuItem.Click += new System.EventHandler(this.addTraceableToolStripMenuItem_Click);
			// 
			// pnDetails
			// 
			this.pnDetails.Controls.Add(this.btnRefresh);
			this.pnDetails.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnDetails.Location = new System.Drawing.Point(0, 349);
			this.pnDetails.Name = "pnDetails";
			this.pnDetails.Size = new System.Drawing.Size(149, 24);
			this.pnDetails.TabIndex = 13;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnRefresh.ImageKey = "(none)";
			this.btnRefresh.Location = new System.Drawing.Point(83, 0);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(66, 24);
			this.btnRefresh.TabIndex = 14;
			this.btnRefresh.Text = "Обновить";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// ucDictionary
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dgv);
			this.Controls.Add(this.pnDetails);
			this.Name = "ucDictionary";
			this.Size = new System.Drawing.Size(149, 373);
			this.Load += new System.EventHandler(this.ucDictionary_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
			this.contextMenuStripWord.ResumeLayout(false);
			this.pnDetails.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.DataGridView dgv;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripWord;
		private System.Windows.Forms.ToolStripMenuItem addTraceableToolStripMenuItem;
		private System.Windows.Forms.Panel pnDetails;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button btnRefresh;
	}
}

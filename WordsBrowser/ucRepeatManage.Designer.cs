namespace WordsBrowser
{
    partial class ucRepeatManage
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
            this.btnHard = new System.Windows.Forms.Button();
            this.btnGood = new System.Windows.Forms.Button();
            this.btnEasy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnHard
            // 
            this.btnHard.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnHard.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnHard.ForeColor = System.Drawing.Color.Red;
            this.btnHard.Location = new System.Drawing.Point(0, 0);
            this.btnHard.Name = "btnHard";
            this.btnHard.Size = new System.Drawing.Size(73, 25);
            this.btnHard.TabIndex = 1;
            this.btnHard.Tag = "1";
            this.btnHard.Text = "Не помню";
            this.btnHard.UseVisualStyleBackColor = true;
            this.btnHard.Click += new System.EventHandler(this.btnHard_Click);
            // 
            // btnGood
            // 
            this.btnGood.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnGood.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnGood.ForeColor = System.Drawing.Color.Green;
            this.btnGood.Location = new System.Drawing.Point(73, 0);
            this.btnGood.Name = "btnGood";
            this.btnGood.Size = new System.Drawing.Size(66, 25);
            this.btnGood.TabIndex = 2;
            this.btnGood.Tag = "2";
            this.btnGood.Text = "Хорошо";
            this.btnGood.UseVisualStyleBackColor = true;
            this.btnGood.Click += new System.EventHandler(this.btnHard_Click);
            // 
            // btnEasy
            // 
            this.btnEasy.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnEasy.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnEasy.ForeColor = System.Drawing.Color.Goldenrod;
            this.btnEasy.Location = new System.Drawing.Point(139, 0);
            this.btnEasy.Name = "btnEasy";
            this.btnEasy.Size = new System.Drawing.Size(66, 25);
            this.btnEasy.TabIndex = 3;
            this.btnEasy.Tag = "3";
            this.btnEasy.Text = "Легко";
            this.btnEasy.UseVisualStyleBackColor = true;
            this.btnEasy.Click += new System.EventHandler(this.btnHard_Click);
            // 
            // ucRepeatManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnEasy);
            this.Controls.Add(this.btnGood);
            this.Controls.Add(this.btnHard);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ucRepeatManage";
            this.Size = new System.Drawing.Size(206, 25);
            this.Load += new System.EventHandler(this.ucRepeatManage_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnHard;
        private System.Windows.Forms.Button btnGood;
        private System.Windows.Forms.Button btnEasy;
    }
}

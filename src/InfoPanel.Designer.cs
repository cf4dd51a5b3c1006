namespace KWL_Update
{
    partial class InfoPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LBL_Anlageninformationen = new System.Windows.Forms.Label();
            this.LBL_Version = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.LBL_LastUpdate = new System.Windows.Forms.Label();
            this.LBL_Checksum = new System.Windows.Forms.Label();
            this.LBL_Size = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LBL_Anlageninformationen
            // 
            this.LBL_Anlageninformationen.AutoSize = true;
            this.LBL_Anlageninformationen.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_Anlageninformationen.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Anlageninformationen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Anlageninformationen.Location = new System.Drawing.Point(14, 58);
            this.LBL_Anlageninformationen.Name = "LBL_Anlageninformationen";
            this.LBL_Anlageninformationen.Size = new System.Drawing.Size(222, 25);
            this.LBL_Anlageninformationen.TabIndex = 2;
            this.LBL_Anlageninformationen.Text = "Anlageninformationen";
            this.LBL_Anlageninformationen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_Version
            // 
            this.LBL_Version.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Version.AutoSize = true;
            this.LBL_Version.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_Version.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Version.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Version.Location = new System.Drawing.Point(14, 140);
            this.LBL_Version.Name = "LBL_Version";
            this.LBL_Version.Size = new System.Drawing.Size(86, 25);
            this.LBL_Version.TabIndex = 1;
            this.LBL_Version.Text = "Version";
            this.LBL_Version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.LBL_LastUpdate);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Checksum);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Size);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Anlageninformationen);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Version);
            this.splitContainer1.Panel1.ForeColor = System.Drawing.Color.Silver;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel2.ForeColor = System.Drawing.Color.Silver;
            this.splitContainer1.Size = new System.Drawing.Size(500, 500);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.TabStop = false;
            // 
            // LBL_LastUpdate
            // 
            this.LBL_LastUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_LastUpdate.AutoSize = true;
            this.LBL_LastUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_LastUpdate.ForeColor = System.Drawing.Color.Silver;
            this.LBL_LastUpdate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_LastUpdate.Location = new System.Drawing.Point(14, 386);
            this.LBL_LastUpdate.Name = "LBL_LastUpdate";
            this.LBL_LastUpdate.Size = new System.Drawing.Size(157, 25);
            this.LBL_LastUpdate.TabIndex = 5;
            this.LBL_LastUpdate.Text = "Letztes Update";
            this.LBL_LastUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LBL_Checksum
            // 
            this.LBL_Checksum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Checksum.AutoSize = true;
            this.LBL_Checksum.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_Checksum.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Checksum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Checksum.Location = new System.Drawing.Point(14, 304);
            this.LBL_Checksum.Name = "LBL_Checksum";
            this.LBL_Checksum.Size = new System.Drawing.Size(114, 25);
            this.LBL_Checksum.TabIndex = 4;
            this.LBL_Checksum.Text = "Checksum";
            this.LBL_Checksum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LBL_Size
            // 
            this.LBL_Size.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Size.AutoSize = true;
            this.LBL_Size.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_Size.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Size.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Size.Location = new System.Drawing.Point(14, 222);
            this.LBL_Size.Name = "LBL_Size";
            this.LBL_Size.Size = new System.Drawing.Size(72, 25);
            this.LBL_Size.TabIndex = 3;
            this.LBL_Size.Text = "Größe";
            this.LBL_Size.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // InfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "InfoPanel";
            this.Size = new System.Drawing.Size(500, 500);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label LBL_Anlageninformationen;
        private System.Windows.Forms.Label LBL_Version;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label LBL_LastUpdate;
        private System.Windows.Forms.Label LBL_Checksum;
        private System.Windows.Forms.Label LBL_Size;

    }
}

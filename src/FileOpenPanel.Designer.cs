namespace KWL_Update
{
    partial class FileOpenPanel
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.LBX_UpdateInfo = new System.Windows.Forms.ListBox();
            this.LBL_UpdateInformationen = new System.Windows.Forms.Label();
            this.LBX_AnlagenInfo = new System.Windows.Forms.ListBox();
            this.LBL_Anlageninformationen = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.LBX_UpdateInfo);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_UpdateInformationen);
            this.splitContainer1.Panel1.Controls.Add(this.LBX_AnlagenInfo);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Anlageninformationen);
            this.splitContainer1.Panel1.ForeColor = System.Drawing.Color.Silver;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(500, 500);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 2;
            this.splitContainer1.TabStop = false;
            // 
            // LBX_UpdateInfo
            // 
            this.LBX_UpdateInfo.BackColor = System.Drawing.Color.White;
            this.LBX_UpdateInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBX_UpdateInfo.ForeColor = System.Drawing.Color.Silver;
            this.LBX_UpdateInfo.FormattingEnabled = true;
            this.LBX_UpdateInfo.ItemHeight = 16;
            this.LBX_UpdateInfo.Location = new System.Drawing.Point(8, 265);
            this.LBX_UpdateInfo.Name = "LBX_UpdateInfo";
            this.LBX_UpdateInfo.Size = new System.Drawing.Size(242, 148);
            this.LBX_UpdateInfo.TabIndex = 5;
            // 
            // LBL_UpdateInformationen
            // 
            this.LBL_UpdateInformationen.AutoSize = true;
            this.LBL_UpdateInformationen.BackColor = System.Drawing.Color.White;
            this.LBL_UpdateInformationen.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_UpdateInformationen.ForeColor = System.Drawing.Color.Silver;
            this.LBL_UpdateInformationen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_UpdateInformationen.Location = new System.Drawing.Point(13, 237);
            this.LBL_UpdateInformationen.Name = "LBL_UpdateInformationen";
            this.LBL_UpdateInformationen.Size = new System.Drawing.Size(218, 25);
            this.LBL_UpdateInformationen.TabIndex = 4;
            this.LBL_UpdateInformationen.Text = "Update Informationen";
            this.LBL_UpdateInformationen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBX_AnlagenInfo
            // 
            this.LBX_AnlagenInfo.BackColor = System.Drawing.Color.White;
            this.LBX_AnlagenInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBX_AnlagenInfo.ForeColor = System.Drawing.Color.Silver;
            this.LBX_AnlagenInfo.FormattingEnabled = true;
            this.LBX_AnlagenInfo.ItemHeight = 16;
            this.LBX_AnlagenInfo.Location = new System.Drawing.Point(3, 28);
            this.LBX_AnlagenInfo.Name = "LBX_AnlagenInfo";
            this.LBX_AnlagenInfo.Size = new System.Drawing.Size(242, 148);
            this.LBX_AnlagenInfo.TabIndex = 3;
            // 
            // LBL_Anlageninformationen
            // 
            this.LBL_Anlageninformationen.AutoSize = true;
            this.LBL_Anlageninformationen.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_Anlageninformationen.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Anlageninformationen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Anlageninformationen.Location = new System.Drawing.Point(3, 0);
            this.LBL_Anlageninformationen.Name = "LBL_Anlageninformationen";
            this.LBL_Anlageninformationen.Size = new System.Drawing.Size(0, 25);
            this.LBL_Anlageninformationen.TabIndex = 2;
            this.LBL_Anlageninformationen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.ForeColor = System.Drawing.Color.Silver;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(246, 500);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // FileOpenPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "FileOpenPanel";
            this.Size = new System.Drawing.Size(500, 500);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListBox LBX_AnlagenInfo;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label LBL_Anlageninformationen;
        private System.Windows.Forms.ListBox LBX_UpdateInfo;
        private System.Windows.Forms.Label LBL_UpdateInformationen;
    }
}

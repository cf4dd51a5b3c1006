namespace KWL_Update
{
    partial class IntroPanel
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
            this.LBL_Version = new System.Windows.Forms.Label();
            this.LBL_Inbetriebnahme = new System.Windows.Forms.Label();
            this.LBL_Beschreibung = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Version);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Inbetriebnahme);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Beschreibung);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Size = new System.Drawing.Size(500, 500);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.TabStop = false;
            // 
            // LBL_Version
            // 
            this.LBL_Version.AutoSize = true;
            this.LBL_Version.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.LBL_Version.ForeColor = System.Drawing.Color.White;
            this.LBL_Version.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Version.Location = new System.Drawing.Point(3, 405);
            this.LBL_Version.Name = "LBL_Version";
            this.LBL_Version.Size = new System.Drawing.Size(0, 17);
            this.LBL_Version.TabIndex = 3;
            // 
            // LBL_Inbetriebnahme
            // 
            this.LBL_Inbetriebnahme.AutoSize = true;
            this.LBL_Inbetriebnahme.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_Inbetriebnahme.ForeColor = System.Drawing.Color.White;
            this.LBL_Inbetriebnahme.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Inbetriebnahme.Location = new System.Drawing.Point(3, 115);
            this.LBL_Inbetriebnahme.Name = "LBL_Inbetriebnahme";
            this.LBL_Inbetriebnahme.Size = new System.Drawing.Size(0, 25);
            this.LBL_Inbetriebnahme.TabIndex = 2;
            this.LBL_Inbetriebnahme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_Beschreibung
            // 
            this.LBL_Beschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Beschreibung.AutoSize = true;
            this.LBL_Beschreibung.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.LBL_Beschreibung.ForeColor = System.Drawing.Color.White;
            this.LBL_Beschreibung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Beschreibung.Location = new System.Drawing.Point(0, 18);
            this.LBL_Beschreibung.Name = "LBL_Beschreibung";
            this.LBL_Beschreibung.Size = new System.Drawing.Size(75, 31);
            this.LBL_Beschreibung.TabIndex = 1;
            this.LBL_Beschreibung.Text = "MultiPlex Update";
            this.LBL_Beschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // IntroPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "IntroPanel";
            this.Size = new System.Drawing.Size(500, 500);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label LBL_Version;
        private System.Windows.Forms.Label LBL_Inbetriebnahme;
        private System.Windows.Forms.Label LBL_Beschreibung;

    }
}

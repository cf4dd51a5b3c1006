namespace KWL_Update.MessageBox
{
    partial class MessageError
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.LBL_Error = new System.Windows.Forms.Label();
            this.LBL_ErrorInfo = new System.Windows.Forms.Label();
            this.BTN_Ok = new System.Windows.Forms.Button();
            this.PB_Error = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PB_Error)).BeginInit();
            this.SuspendLayout();
            // 
            // LBL_Error
            // 
            this.LBL_Error.AutoSize = true;
            this.LBL_Error.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Error.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Error.Location = new System.Drawing.Point(55, 18);
            this.LBL_Error.Name = "LBL_Error";
            this.LBL_Error.Size = new System.Drawing.Size(97, 31);
            this.LBL_Error.TabIndex = 1;
            this.LBL_Error.Text = "Fehler";
            // 
            // LBL_ErrorInfo
            // 
            this.LBL_ErrorInfo.AutoSize = true;
            this.LBL_ErrorInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_ErrorInfo.ForeColor = System.Drawing.Color.Silver;
            this.LBL_ErrorInfo.Location = new System.Drawing.Point(3, 64);
            this.LBL_ErrorInfo.MaximumSize = new System.Drawing.Size(400, 50);
            this.LBL_ErrorInfo.Name = "LBL_ErrorInfo";
            this.LBL_ErrorInfo.Size = new System.Drawing.Size(117, 17);
            this.LBL_ErrorInfo.TabIndex = 3;
            this.LBL_ErrorInfo.Text = "Kommunikation";
            // 
            // BTN_Ok
            // 
            this.BTN_Ok.Location = new System.Drawing.Point(340, 124);
            this.BTN_Ok.Name = "BTN_Ok";
            this.BTN_Ok.Size = new System.Drawing.Size(75, 23);
            this.BTN_Ok.TabIndex = 4;
            this.BTN_Ok.Text = "Ok";
            this.BTN_Ok.UseVisualStyleBackColor = true;
            this.BTN_Ok.Click += new System.EventHandler(this.OnButtonPressed);
            // 
            // PB_Error
            // 
            this.PB_Error.Image = global::KWL_Update.Properties.Resources.infosmall;
            this.PB_Error.InitialImage = global::KWL_Update.Properties.Resources.errorsmall;
            this.PB_Error.Location = new System.Drawing.Point(3, 5);
            this.PB_Error.MaximumSize = new System.Drawing.Size(50, 50);
            this.PB_Error.Name = "PB_Error";
            this.PB_Error.Size = new System.Drawing.Size(50, 50);
            this.PB_Error.TabIndex = 2;
            this.PB_Error.TabStop = false;
            // 
            // MessageError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.BTN_Ok);
            this.Controls.Add(this.LBL_ErrorInfo);
            this.Controls.Add(this.PB_Error);
            this.Controls.Add(this.LBL_Error);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "MessageError";
            this.Size = new System.Drawing.Size(418, 150);
            ((System.ComponentModel.ISupportInitialize)(this.PB_Error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LBL_Error;
        private System.Windows.Forms.PictureBox PB_Error;
        private System.Windows.Forms.Label LBL_ErrorInfo;
        private System.Windows.Forms.Button BTN_Ok;


    }
}

namespace KWL_Update
{
    partial class ButtonWithoutIcon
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
            this.BTN = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BTN
            // 
            this.BTN.BackColor = System.Drawing.Color.LightCoral;
            this.BTN.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.BTN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BTN.FlatAppearance.BorderSize = 2;
            this.BTN.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Aqua;
            this.BTN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.BTN.ForeColor = System.Drawing.Color.White;
            this.BTN.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BTN.Location = new System.Drawing.Point(0, 0);
            this.BTN.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.BTN.Name = "BTN";
            this.BTN.Size = new System.Drawing.Size(250, 100);
            this.BTN.TabIndex = 3;
            this.BTN.Text = "Text";
            this.BTN.UseVisualStyleBackColor = false;
            this.BTN.Click += new System.EventHandler(this.BTN_Click);
            // 
            // ButtonWithoutIcon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.BTN);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "ButtonWithoutIcon";
            this.Size = new System.Drawing.Size(250, 100);
            this.MouseEnter += new System.EventHandler(this.ButtonWithoutIcon_MouseEnter);
            this.MouseHover += new System.EventHandler(this.ButtonWithoutIcon_MouseHover);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Button BTN;
    }
}

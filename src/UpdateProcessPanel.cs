/*
 * Shows update progress in a split view. The left half holds a title and two progress bars with
 * their labels, one for the current step and one for the whole update. The right half holds a list
 * that collects progress messages. Callers add messages with UpdateInfoItemAdd and set both bars
 * as percentages, and each call repaints its control at once. ResizeToFit fits the view to the
 * parent, which must already be set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


namespace KWL_Update
{
    public class UpdateProcessPanel : UserControl
    {
        private IContainer components;

        /// <summary>
        /// Fortschrittslabel
        /// </summary>
        Label LBL_SchrittFortschritt;

        Label LBL_Beschreibung;

        SplitContainer splitContainer1;

        ProgressBar PB_StepFortschritt;

        ProgressBar PB_GesamtFortschritt;

        ListBox LBOX_Progress;

        Label LBL_GesamtFrotschritt;

        private TranslationManager Translator = new TranslationManager();

        public UpdateProcessPanel()
        {
            // Creates the labels that the next lines retitle with translated strings.
            InitializeComponent();
            this.LBL_Beschreibung.Text = Translator.GetString("Update");
            this.LBL_SchrittFortschritt.Text = Translator.GetString("FortschrittAktuell");
            this.LBL_GesamtFrotschritt.Text = Translator.GetString("FortschrittGesamt");
        }


        /// <summary>
        /// resize all controls to fit the window size
        /// </summary>
        public void ResizeToFit()
        {
            //index used for button up down
            int i = 1;

            //get new with and height
            this.Width = this.Parent.Width;
            this.Height = this.Parent.Height;

            this.Width = this.Parent.Width;
            this.Height = this.Parent.Height;

            this.splitContainer1.Width = this.Parent.Width;
            this.splitContainer1.Height = this.Parent.Height;

            // For a 1000 x 600 parent the splitter sits at 500, and left-half controls are centred
            // at x = 250. The single list in Panel2 gets Top = 600 / 1 / 2 * 1 - height / 2.
            this.splitContainer1.SplitterDistance = this.Parent.Width / 2;

            //resize all controls in panel 1
            foreach (Control oItem in splitContainer1.Panel1.Controls)
            {
                //align center
                oItem.Left = (this.Parent.Width / 4) - oItem.Width / 2;
            }

            //resize all controls in panel 2
            foreach (Control oItem in splitContainer1.Panel2.Controls)
            {
                //align center
                oItem.Left = (this.Parent.Width / 4) - oItem.Width / 2;
                //evenly spaced top alignment with buttons in center
                oItem.Top = (this.Parent.Height / splitContainer1.Panel2.Controls.Count / 2 * i) - oItem.Height / 2;
                //button digit
                i++;
            }
        }

        /// <summary>
        /// update information panel
        /// </summary>
        /// <param name="Item">string with item information</param>
        public void UpdateInfoItemAdd(string Item)
        {
            // Items.Add returns the new item's index, so selecting it highlights the newest
            // message and scrolls the list to it.
            this.LBOX_Progress.SelectedIndex = LBOX_Progress.Items.Add(Item);
            // Repaints the list right away instead of waiting for the message loop.
            this.LBOX_Progress.Update();
        }

        /// <summary>
        /// progress of current update step
        /// </summary>
        /// <param name="Value">Value between 0 and 100</param>
        public void ShowStepProgres(int Value)
        {
            this.PB_StepFortschritt.Minimum = 0;
            this.PB_StepFortschritt.Maximum = 100;
            // Minimum and Maximum are reset on each call so Value reads as a percentage. A value
            // below 0 or above 100 makes ProgressBar throw ArgumentOutOfRangeException.
            this.PB_StepFortschritt.Value = Value;
            this.PB_StepFortschritt.Update();
        }

        /// <summary>
        /// progress of overall step
        /// </summary>
        /// <param name="Value">Value between 0 and 100</param>
        public void ShowOverallProgres(int Value)
        {
            this.PB_GesamtFortschritt.Minimum = 0;
            this.PB_GesamtFortschritt.Maximum = 100;
            // Follows the same 0 to 100 rule as ShowStepProgres, applied to the overall bar.
            this.PB_GesamtFortschritt.Value = Value;
            this.PB_GesamtFortschritt.Update();
        }








        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes components only on an explicit Dispose, then lets the base class dispose
            // the child controls.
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
            this.LBL_SchrittFortschritt = new System.Windows.Forms.Label();
            this.LBL_Beschreibung = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.LBL_GesamtFrotschritt = new System.Windows.Forms.Label();
            this.PB_StepFortschritt = new System.Windows.Forms.ProgressBar();
            this.PB_GesamtFortschritt = new System.Windows.Forms.ProgressBar();
            this.LBOX_Progress = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LBL_SchrittFortschritt
            // 
            this.LBL_SchrittFortschritt.AutoSize = true;
            this.LBL_SchrittFortschritt.BackColor = System.Drawing.Color.White;
            this.LBL_SchrittFortschritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_SchrittFortschritt.ForeColor = System.Drawing.Color.Silver;
            this.LBL_SchrittFortschritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_SchrittFortschritt.Location = new System.Drawing.Point(3, 246);
            this.LBL_SchrittFortschritt.Name = "LBL_SchrittFortschritt";
            this.LBL_SchrittFortschritt.Size = new System.Drawing.Size(180, 25);
            this.LBL_SchrittFortschritt.TabIndex = 2;
            this.LBL_SchrittFortschritt.Text = "Fortschritt Aktuell";
            this.LBL_SchrittFortschritt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_Beschreibung
            // 
            this.LBL_Beschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_Beschreibung.AutoSize = true;
            this.LBL_Beschreibung.BackColor = System.Drawing.Color.White;
            this.LBL_Beschreibung.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.LBL_Beschreibung.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Beschreibung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Beschreibung.Location = new System.Drawing.Point(0, 18);
            this.LBL_Beschreibung.Name = "LBL_Beschreibung";
            this.LBL_Beschreibung.Size = new System.Drawing.Size(108, 31);
            this.LBL_Beschreibung.TabIndex = 1;
            this.LBL_Beschreibung.Text = "Update";
            this.LBL_Beschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.splitContainer1.Panel1.Controls.Add(this.LBL_GesamtFrotschritt);
            this.splitContainer1.Panel1.Controls.Add(this.PB_StepFortschritt);
            this.splitContainer1.Panel1.Controls.Add(this.PB_GesamtFortschritt);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_SchrittFortschritt);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Beschreibung);
            this.splitContainer1.Panel1.ForeColor = System.Drawing.Color.Silver;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel2.Controls.Add(this.LBOX_Progress);
            this.splitContainer1.Panel2.ForeColor = System.Drawing.Color.Silver;
            this.splitContainer1.Size = new System.Drawing.Size(500, 500);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.TabStop = false;
            // 
            // LBL_GesamtFrotschritt
            // 
            this.LBL_GesamtFrotschritt.AutoSize = true;
            this.LBL_GesamtFrotschritt.BackColor = System.Drawing.Color.White;
            this.LBL_GesamtFrotschritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_GesamtFrotschritt.ForeColor = System.Drawing.Color.Silver;
            this.LBL_GesamtFrotschritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_GesamtFrotschritt.Location = new System.Drawing.Point(2, 310);
            this.LBL_GesamtFrotschritt.Name = "LBL_GesamtFrotschritt";
            this.LBL_GesamtFrotschritt.Size = new System.Drawing.Size(188, 25);
            this.LBL_GesamtFrotschritt.TabIndex = 5;
            this.LBL_GesamtFrotschritt.Text = "Fortschritt Gesamt";
            this.LBL_GesamtFrotschritt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PB_StepFortschritt
            // 
            this.PB_StepFortschritt.BackColor = System.Drawing.Color.White;
            this.PB_StepFortschritt.ForeColor = System.Drawing.Color.Silver;
            this.PB_StepFortschritt.Location = new System.Drawing.Point(3, 274);
            this.PB_StepFortschritt.Name = "PB_StepFortschritt";
            this.PB_StepFortschritt.Size = new System.Drawing.Size(242, 23);
            this.PB_StepFortschritt.TabIndex = 4;
            // 
            // PB_GesamtFortschritt
            // 
            this.PB_GesamtFortschritt.BackColor = System.Drawing.Color.White;
            this.PB_GesamtFortschritt.ForeColor = System.Drawing.Color.Silver;
            this.PB_GesamtFortschritt.Location = new System.Drawing.Point(3, 338);
            this.PB_GesamtFortschritt.Name = "PB_GesamtFortschritt";
            this.PB_GesamtFortschritt.Size = new System.Drawing.Size(242, 23);
            this.PB_GesamtFortschritt.TabIndex = 3;
            // 
            // LBOX_Progress
            // 
            this.LBOX_Progress.BackColor = System.Drawing.Color.White;
            this.LBOX_Progress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBOX_Progress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBOX_Progress.ForeColor = System.Drawing.Color.Silver;
            this.LBOX_Progress.FormattingEnabled = true;
            this.LBOX_Progress.Location = new System.Drawing.Point(0, 0);
            this.LBOX_Progress.Name = "LBOX_Progress";
            this.LBOX_Progress.Size = new System.Drawing.Size(246, 500);
            this.LBOX_Progress.TabIndex = 0;
            // 
            // UpdateProcessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UpdateProcessPanel";
            this.Size = new System.Drawing.Size(500, 500);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}

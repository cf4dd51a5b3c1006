/*
 * Shows a failure screen as a split view: the left half holds a translated message, a fixed title
 * and the application version, and CreateView fills the right half with one exit button.
 * CreateView and ResizeToFit both read the parent's size, so the panel must already sit in a
 * parent. Pressing the button marks it as selected through UpdateButtons and then raises
 * OnSelectionNext for the owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace KWL_Update
{
    public class ErrorPanel : UserControl
    {


        /// <summary>
        /// Selection next event call
        /// </summary>
        public EventHandler OnSelectionNext;

        /// <summary>
        /// Selection back event call
        /// </summary>
        public EventHandler OnSelectionBack;

        private IContainer components;

        /// <summary>
        /// The left panel holds the three labels and the right panel holds the buttons built by
        /// CreateView; ResizeToFit moves the splitter to half the parent width.
        /// </summary>
        SplitContainer splitContainer1;

        Label LBL_Version;

        Label LBL_Inbetriebnahme;

        Label LBL_Beschreibung;

        /// <summary>
        /// language manager object
        /// </summary>
        TranslationManager Translator = new TranslationManager();


        /// <summary>
        /// constructor
        /// </summary>
        public ErrorPanel()
        {
            // Must run before the label texts below are set, since it creates the labels.
            InitializeComponent();

            //get text for label from language manager
            LBL_Inbetriebnahme.Text = Translator.GetString("UpdateKonnteNichtDurchgefuehrtWerden");
            LBL_Beschreibung.Text = "MultiPlex Update Software";

            LBL_Version.Text = Translator.GetString("Version") + "  V" + Application.ProductVersion;

        }

        /// <summary>
        /// create the panel content and show it
        /// </summary>
        public void CreateView()
        {

            //create exit button
            ButtonWithoutIcon oButton = new ButtonWithoutIcon();
            // Index 0 is the value UpdateButtons compares against when this button is pressed.
            oButton.BTN_Index = 0;
            oButton.IsSelected = false;
            oButton.ButtonSelectText(Translator.GetString("Beenden"));
            //Zuweisung des Ereignis Handler
            oButton.ButtonPressed -= new EventHandler(BTN_Beenden_Clicked);
            // Removing the handler before adding it keeps at most one subscription of
            // BTN_Beenden_Clicked on the button.
            oButton.ButtonPressed += new EventHandler(BTN_Beenden_Clicked);

            //delete all controls in panel 2
            this.splitContainer1.Panel2.Controls.Clear();
            // This is the only control in Panel2, so ResizeToFit sets its Top to parentHeight / 1
            // / 2 * 1 - height / 2, the vertical middle.
            this.splitContainer1.Panel2.Controls.Add(oButton);

            //show panel 2
            this.splitContainer1.Panel2.Show();

            //resize all controls
            this.ResizeToFit();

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
            // Reads Parent directly, so the panel must already be in a parent when this runs.
            this.Height = this.Parent.Height;

            this.Width = this.Parent.Width;
            this.Height = this.Parent.Height;

            this.splitContainer1.Width = this.Parent.Width;
            this.splitContainer1.Height = this.Parent.Height;

            // For an 800 x 600 parent the splitter sits at 400, and a 100 px wide control in
            // either half gets Left = 200 - 50 = 150. Panel2 tops use integer division from left
            // to right: with two controls the step is 600 / 2 / 2 = 150, so their centres land at
            // 150 and 300. Panel1 controls keep their designer Top.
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
        /// update items in panel2
        /// </summary>
        /// <param name="Selected">selected</param>
        private void UpdateButtons(UInt32 Selected)
        {
            //resize all controls in panel 2
            foreach (Control oItem in splitContainer1.Panel2.Controls)
            {
                //cast as button
                ButtonWithoutIcon oButton = oItem as ButtonWithoutIcon;

                //compare index
                if (oButton.BTN_Index == Selected)
                {
                    //modify frame
                    oButton.BTN.FlatAppearance.BorderColor = SystemColors.HotTrack;
                    // Buttons with the matching index get a 10 px HotTrack border and all others a
                    // 2 px Control-coloured border. Every control in Panel2 is treated as a
                    // ButtonWithoutIcon.
                    oButton.BTN.FlatAppearance.BorderSize = 10;
                    //tag as selected
                    oButton.IsSelected = true;
                }
                else
                {
                    //modify frame
                    oButton.BTN.FlatAppearance.BorderColor = SystemColors.Control;
                    oButton.BTN.FlatAppearance.BorderSize = 2;
                    //tag as not selected
                    oButton.IsSelected = false;
                }

            }//foreach (Control oItem in splitContainer1.Panel2.Controls)
        }

        #region Interne Ereignisbehandlungsroutinen

        /// <summary>
        /// Button exit pressed
        /// </summary>
        /// <param name="sender">-</param>
        /// <param name="e">-</param>
        private void BTN_Beenden_Clicked(object sender, EventArgs e)
        {
            //Button exit
            ButtonWithoutIcon oButton = sender as ButtonWithoutIcon;

            // Marks the pressed button before notifying, so its border already shows the selection
            // when the owner reacts.
            UpdateButtons(oButton.BTN_Index);

            // The panel, not the button, is passed as sender. The delegate field is invoked
            // directly, so a handler must be assigned before the button is pressed.
            OnSelectionNext.Invoke(this, EventArgs.Empty);
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on a call through Dispose, not from a finalizer; the
            // base call then disposes the child controls.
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
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.ForeColor = System.Drawing.Color.Silver;
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Version);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Inbetriebnahme);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Beschreibung);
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
            // LBL_Version
            // 
            this.LBL_Version.AutoSize = true;
            this.LBL_Version.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.LBL_Version.ForeColor = System.Drawing.Color.Silver;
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
            this.LBL_Inbetriebnahme.ForeColor = System.Drawing.Color.Silver;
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
            this.LBL_Beschreibung.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Beschreibung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_Beschreibung.Location = new System.Drawing.Point(0, 18);
            this.LBL_Beschreibung.Name = "LBL_Beschreibung";
            this.LBL_Beschreibung.Size = new System.Drawing.Size(75, 31);
            this.LBL_Beschreibung.TabIndex = 1;
            this.LBL_Beschreibung.Text = "MultiPlex Update Software";
            this.LBL_Beschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ErrorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ErrorPanel";
            this.Size = new System.Drawing.Size(500, 500);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}

/*
 * Shows the result of an update as two lists of firmware details, the old firmware and the newly
 * written one, in the left half of a split view under a translated heading. CreateView fills both
 * lists from Device_Info objects and then fits the view through ResizeToFit, so the panel must
 * already be in a parent. Sizes, positions and fixed texts of the controls come from the class's
 * resource file through ComponentResourceManager.
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace KWL_Update
{
    public class UpdateSummayPanel : UserControl
    {

        private IContainer components;

        Label LBL_Inbetriebnahme;

        /// <summary>
        /// This is the only control in Panel2, so ResizeToFit centres it vertically at parentHeight
        /// / 2 - height / 2.
        /// </summary>
        FlowLayoutPanel flowLayoutPanel1;

        Label LBL_Beschreibung;

        SplitContainer splitContainer1;

        ListBox LBX_OldInfo;

        ListBox LBX_UpdateInfo;

        /// <summary>
        /// language manager object
        /// </summary>
        TranslationManager Translator = new TranslationManager();


        /// <summary>
        /// constructor
        /// </summary>
        public UpdateSummayPanel()
        {
            // Creates the controls from resources before the heading text is replaced by the
            // translated string.
            InitializeComponent();

            //get text for label from language manager
            LBL_Inbetriebnahme.Text = Translator.GetString("UpdateAbgeschlossen");

          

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

            // Panel1 controls are centred horizontally at a quarter of the parent width and keep
            // their resource-defined Top. A 900 px parent puts a 200 px wide list at Left = 225 -
            // 100 = 125.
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
        /// create the panel content and show it
        /// </summary>
        /// <param name="OldInfo">firmware information before the update</param>
        /// <param name="UpdateInfo">firmware information of the update</param>
        public void CreateView(Device_Info OldInfo, Device_Info UpdateInfo)
        {
            // Clearing first lets CreateView run again without appending a second set of rows.
            this.LBX_OldInfo.Items.Clear();
            // Both branches add five rows in the same order as the update list, so the two lists
            // line up row by row. Without valid firmware info, only the version row still comes
            // from the object and the other rows show a dash.
            if (OldInfo.IsValidFirmwareInfo)
            {
                LBX_OldInfo.Items.Add(Translator.GetString("Typ") + " " + OldInfo.FirmwareName);
                LBX_OldInfo.Items.Add(OldInfo.GetFirmwareVersionString());
                LBX_OldInfo.Items.Add(Translator.GetString("Groesse") + " " + OldInfo.FirmwareSize.ToString());
                // X8 gives eight upper-case hex digits with leading zeros, so a checksum of 0x1A2B
                // shows as 0x00001A2B.
                LBX_OldInfo.Items.Add(Translator.GetString("Checksum") + " " + "0x" + OldInfo.FirmwareChecksum.ToString("X8"));
                LBX_OldInfo.Items.Add(Translator.GetString("LetztesUpdate") + " " + OldInfo.GetUpdateDateTime());
            }
            else
            {
                LBX_OldInfo.Items.Add(Translator.GetString("Typ") + " " + "-");
                LBX_OldInfo.Items.Add(OldInfo.GetFirmwareVersionString());
                LBX_OldInfo.Items.Add(Translator.GetString("Groesse") + " " + "-");
                LBX_OldInfo.Items.Add(Translator.GetString("Checksum") + " " + "-");
                LBX_OldInfo.Items.Add(Translator.GetString("LetztesUpdate") + " " + "-");
            }
            LBX_OldInfo.Update();
            this.LBX_UpdateInfo.Items.Clear();
            // The new firmware's details are listed without a validity check and use the same
            // five-row order.
            LBX_UpdateInfo.Items.Add(Translator.GetString("Typ") + " " + UpdateInfo.FirmwareName);
            LBX_UpdateInfo.Items.Add(UpdateInfo.GetFirmwareVersionString());
            LBX_UpdateInfo.Items.Add(Translator.GetString("Groesse") + " " + UpdateInfo.FirmwareSize.ToString());
            LBX_UpdateInfo.Items.Add(Translator.GetString("Checksum") + " " + "0x" + UpdateInfo.FirmwareChecksum.ToString("X8"));
            LBX_UpdateInfo.Items.Add(Translator.GetString("LetztesUpdate") + " " + UpdateInfo.GetUpdateDateTime());
            LBX_UpdateInfo.Update();


            //show panel 2
            this.splitContainer1.Panel2.Show();

            //resize all controls
            this.ResizeToFit();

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateSummayPanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.LBX_OldInfo = new System.Windows.Forms.ListBox();
            this.LBX_UpdateInfo = new System.Windows.Forms.ListBox();
            this.LBL_Inbetriebnahme = new System.Windows.Forms.Label();
            this.LBL_Beschreibung = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.LBX_OldInfo);
            this.splitContainer1.Panel1.Controls.Add(this.LBX_UpdateInfo);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Inbetriebnahme);
            this.splitContainer1.Panel1.Controls.Add(this.LBL_Beschreibung);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.splitContainer1.TabStop = false;
            // 
            // LBX_OldInfo
            // 
            resources.ApplyResources(this.LBX_OldInfo, "LBX_OldInfo");
            this.LBX_OldInfo.BackColor = System.Drawing.Color.White;
            this.LBX_OldInfo.ForeColor = System.Drawing.Color.Silver;
            this.LBX_OldInfo.FormattingEnabled = true;
            this.LBX_OldInfo.Name = "LBX_OldInfo";
            // 
            // LBX_UpdateInfo
            // 
            resources.ApplyResources(this.LBX_UpdateInfo, "LBX_UpdateInfo");
            this.LBX_UpdateInfo.BackColor = System.Drawing.Color.White;
            this.LBX_UpdateInfo.ForeColor = System.Drawing.Color.Silver;
            this.LBX_UpdateInfo.FormattingEnabled = true;
            this.LBX_UpdateInfo.Name = "LBX_UpdateInfo";
            // 
            // LBL_Inbetriebnahme
            // 
            resources.ApplyResources(this.LBL_Inbetriebnahme, "LBL_Inbetriebnahme");
            this.LBL_Inbetriebnahme.BackColor = System.Drawing.Color.White;
            this.LBL_Inbetriebnahme.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Inbetriebnahme.Name = "LBL_Inbetriebnahme";
            // 
            // LBL_Beschreibung
            // 
            resources.ApplyResources(this.LBL_Beschreibung, "LBL_Beschreibung");
            this.LBL_Beschreibung.BackColor = System.Drawing.Color.White;
            this.LBL_Beschreibung.ForeColor = System.Drawing.Color.Silver;
            this.LBL_Beschreibung.Name = "LBL_Beschreibung";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // UpdateSummayPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UpdateSummayPanel";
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

using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace KWL_Update
{
    public partial class FileOpenPanel : UserControl
    {
        /// <summary>
        /// Defines Event which gets triggerd when next button is pressed
        /// </summary>
        public EventHandler OnSelectionNext;

        /// <summary>
        /// Defines Event which gets triggerd when back button is pressed
        /// </summary>
        public EventHandler OnSelectionBack;

        TranslationManager Translator = new TranslationManager();


        /// <summary>
        /// Konstructor
        /// </summary>
        public FileOpenPanel()
        {
            InitializeComponent();
            
            //Load translation
            LBL_Anlageninformationen.Text = Translator.GetString("Anlageninformationen");
            LBL_UpdateInformationen.Text = Translator.GetString("UpdateInformationen");
        }

        /// <summary>
        /// Creates the view for this element
        /// </summary>
        /// <param name="MyDeviceInfo">Information about the connected device</param>
        /// <param name="UpdateInfo">Information about the update file</param>
        public void CreateView(Device_Info MyDeviceInfo, Device_Info UpdateInfo)
        {
            // The panel must already have a Parent, because ResizeToFit at the end reads Parent's
            // size. Both infos must be non-null.
            ButtonWithoutIcon NextBtn = new ButtonWithoutIcon();
            ButtonWithoutIcon BackBtn = new ButtonWithoutIcon();

            //Define Settings for next button
            NextBtn.BTN_Index = 0;
            NextBtn.IsSelected = false;
            NextBtn.ButtonSelectText(Translator.GetString("Start"));

            //Define Event for next button
            NextBtn.ButtonPressed -= new System.EventHandler(BTN_Start_Clicked);
            NextBtn.ButtonPressed += new System.EventHandler(BTN_Start_Clicked);

            //Define Settings for back button
            BackBtn.BTN_Index = 1;
            BackBtn.IsSelected = false;
            BackBtn.ButtonSelectText(Translator.GetString("Zurueck"));

            //Define Event for back button
            BackBtn.ButtonPressed -= new System.EventHandler(BTN_Back_Clicked);
            BackBtn.ButtonPressed += new System.EventHandler(BTN_Back_Clicked);

            //Delete right panel, disposing the buttons of the last view
            for (int i = this.splitContainer1.Panel2.Controls.Count - 1; i >= 0; i--)
            {
                this.splitContainer1.Panel2.Controls[i].Dispose();
            }
            this.splitContainer1.Panel2.Controls.Clear();

            //Add both buttons on right panel
            this.splitContainer1.Panel2.Controls.Add(NextBtn);
            // The order of adding sets the order in Controls. ResizeToFit places Start first
            // (ListIndex 1) and Back below it.
            this.splitContainer1.Panel2.Controls.Add(BackBtn);

            //Write data into listbox
            this.LBX_AnlagenInfo.Items.Clear();
            // Without valid firmware info, only the version line comes from the device. Every
            // other line shows "-".
            if (MyDeviceInfo.IsValidFirmwareInfo)
            {
                this.LBX_AnlagenInfo.Items.Add(Translator.GetString("Typ") + " " + MyDeviceInfo.FirmwareName);
                this.LBX_AnlagenInfo.Items.Add(MyDeviceInfo.GetFirmwareVersionString());
                this.LBX_AnlagenInfo.Items.Add(Translator.GetString("Groesse") + " " + MyDeviceInfo.FirmwareSize.ToString());
                // X8 pads to eight hex digits, e.g. 0xABCD shows as 0x0000ABCD.
                this.LBX_AnlagenInfo.Items.Add(Translator.GetString("Checksum") + " 0x" + MyDeviceInfo.FirmwareChecksum.ToString("X8"));
                this.LBX_AnlagenInfo.Items.Add(Translator.GetString("LetztesUpdate") + " " + MyDeviceInfo.GetUpdateDateTime());
            }
            else
            {
                this.LBX_AnlagenInfo.Items.Add(Translator.GetString("Typ") + " -");
                this.LBX_AnlagenInfo.Items.Add(MyDeviceInfo.GetFirmwareVersionString());
                this.LBX_AnlagenInfo.Items.Add(Translator.GetString("Groesse") + " -");
                this.LBX_AnlagenInfo.Items.Add(Translator.GetString("Checksum") + " -");
                this.LBX_AnlagenInfo.Items.Add(Translator.GetString("LetztesUpdate") + " -");
            }
            this.LBX_AnlagenInfo.Update();

            //Write data into listbox
            this.LBX_UpdateInfo.Items.Clear();
            this.LBX_UpdateInfo.Items.Add(Translator.GetString("Typ") + " " + UpdateInfo.FirmwareName);
            this.LBX_UpdateInfo.Items.Add(UpdateInfo.GetFirmwareVersionString());
            this.LBX_UpdateInfo.Items.Add(Translator.GetString("Groesse") + " " + UpdateInfo.FirmwareSize.ToString());
            this.LBX_UpdateInfo.Items.Add(Translator.GetString("Checksum") + " 0x" + UpdateInfo.FirmwareChecksum.ToString("X8"));
            this.LBX_UpdateInfo.Items.Add(Translator.GetString("Erstellt") + " " + UpdateInfo.DeviceInfoText);
            this.LBX_UpdateInfo.Update();

            //Show right panel
            this.splitContainer1.Panel2.Show();
            ResizeToFit();
        }

        /// <summary>
        /// Resize components in current view to fit into the form
        /// </summary>
        public void ResizeToFit()
        {
            // Starts at 1 so the first button's centre is half a share below the top, not at 0.
            int ListIndex = 1;
            // Parent is read without a check, so this throws if the panel is not yet placed in a
            // container.
            this.Width = this.Parent.Width;
            this.Height = this.Parent.Height;
            //Resize Element and child elements so they fill up the whole parent

            //Workaround, first resize seems not to work always properly
            this.Width = this.Parent.Width;
            this.Height = this.Parent.Height;

            //Resize own element to be as big as parent, so it filles it up fully
            this.splitContainer1.Width = this.Parent.Width;
            this.splitContainer1.Height = this.Parent.Height;

            //Reset Splitter Positon to middle of screen
            this.splitContainer1.SplitterDistance = this.Parent.Width / 2;


            //Move buttons horizontally to center of current panel each time
            foreach (Control btn in this.splitContainer1.Panel1.Controls)
            {
                // The splitter sits at Parent.Width / 2, so Parent.Width / 4 is the centre of the
                // left half. For 800 px and a 250 px button, Left = 200 - 125 = 75.
                btn.Left = this.Parent.Width / 4 - btn.Width / 2;
            }

            //Move buttons horizontall & vertically to center of current panel each time
            foreach (Control btn in this.splitContainer1.Panel2.Controls)
            {
                // Left is relative to Panel2, which is about half the parent's width, so
                // Parent.Width / 4 centres the button in it.
                btn.Left = this.Parent.Width / 4 - btn.Width / 2;
                // Each button is centred in its equal share of the height. Integer division. With
                // height 600 and two buttons, the half share is 600 / 2 / 2 = 150, so the centres
                // fall at 150 and 450.
                btn.Top = this.Parent.Height / this.splitContainer1.Panel2.Controls.Count / 2 * (2 * ListIndex - 1) - btn.Height / 2;
                ListIndex++;
            }
            
        }

        /// <summary>
        /// OnSelectionNext must be assigned by the parent, or a click on Start throws
        /// NullReferenceException.
        /// </summary>
        private void BTN_Start_Clicked(object sender, EventArgs e)
        {
            //Forward command to parent
            this.OnSelectionNext(this, EventArgs.Empty);
        }

        /// <summary>
        /// OnSelectionBack must be assigned by the parent, or a click on Back throws
        /// NullReferenceException.
        /// </summary>
        private void BTN_Back_Clicked(object sender, EventArgs e)
        {
            //Forward command to parent
            this.OnSelectionBack(this, EventArgs.Empty);
        }

    }
}

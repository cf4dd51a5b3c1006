/*
 * A user control that shows a device's firmware facts in its left half and a file-selection button
 * in its right half. CreateView fills the labels from a Device_Info, replaces the right panel's
 * button and then calls ResizeToFit. ResizeToFit lays out both halves from the parent's size, so
 * the control must already have a parent. Pressing the button opens a file dialog. On OK, the
 * chosen path is stored in FileName before OnSelectionNext is raised, so the host can read
 * FileName inside its handler.
 */
namespace KWL_Update
{
    using System;
    using System.Drawing;
    using System.Data;
    using System.Text;
    using System.Resources;
    using System.Windows.Forms;
    using System.IO;

    public partial class InfoPanel : UserControl
    {
        /// <summary>
        /// Raised only after a file has been chosen and invoked directly, so a handler must be
        /// attached before the button is pressed.
        /// </summary>
        public EventHandler OnSelectionNext;
        public EventHandler OnSelectionBack;
        /// <summary>
        /// Holds the last path confirmed with OK; a cancelled dialog leaves it unchanged.
        /// </summary>
        public string FileName;

        TranslationManager Translator = new TranslationManager();

        public InfoPanel()
        {
            InitializeComponent();

            // Replaces two designer texts with translated ones; the other three labels keep their
            // designer text until CreateView runs.
            LBL_Anlageninformationen.Text = Translator.GetString("Anlageninformationen");
            LBL_Version.Text = Translator.GetString("Version");

        }

        public void CreateView(Device_Info MyDeviceInfo)
        {
            // A new button is made on every call, and the loop below disposes the one it replaces.
            ButtonWithoutIcon NewBTN = new ButtonWithoutIcon();
            NewBTN.BTN_Index = 0;
            NewBTN.IsSelected = false;
            NewBTN.ButtonSelectText(Translator.GetString("DateiAuswahl"));
            // Removing the handler before adding it keeps exactly one subscription.
            NewBTN.ButtonPressed -= new EventHandler(this.BTN_SelectFile_Clicked);
            NewBTN.ButtonPressed += new EventHandler(this.BTN_SelectFile_Clicked);


            if (MyDeviceInfo.IsValidFirmwareInfo)
            {
                LBL_Version.Text = MyDeviceInfo.GetFirmwareVersionString();
                LBL_Size.Text = Translator.GetString("Groesse") + " " + MyDeviceInfo.FirmwareSize.ToString() + " Bytes";
                // "X8" pads to eight upper-case hex digits, so checksum 26 shows as 0x0000001A.
                LBL_Checksum.Text = Translator.GetString("Checksum") + " 0x" + MyDeviceInfo.FirmwareChecksum.ToString("X8");

                // An all-ones timestamp means no recorded update; it is shown as a dash instead of
                // being decoded.
                if (MyDeviceInfo.FirmwareUpdateDateTime == 0xFFFFFFFF)
                {
                    LBL_LastUpdate.Text = Translator.GetString("LetztesUpdate") + "-";
                }
                else
                {
                    LBL_LastUpdate.Text = Translator.GetString("LetztesUpdate") + Environment.NewLine + MyDeviceInfo.GetUpdateDateTime();
                }
            }
            else
            {
                // GetFirmwareVersionString returns its dash form here as well, because
                // IsValidFirmwareInfo is false.
                LBL_Version.Text      = MyDeviceInfo.GetFirmwareVersionString();
                LBL_Size.Text         = Translator.GetString("Groesse") + " -";
                LBL_Checksum.Text     = Translator.GetString("Checksum") + " -";
                LBL_LastUpdate.Text   = Translator.GetString("LetztesUpdate") + "-";
            }

            // Clearing first keeps exactly one button when CreateView runs again. The old one is
            // disposed, so that its window handle is freed.
            for (int i = splitContainer1.Panel2.Controls.Count - 1; i >= 0; i--)
            {
                splitContainer1.Panel2.Controls[i].Dispose();
            }
            splitContainer1.Panel2.Controls.Clear();
            splitContainer1.Panel2.Controls.Add(NewBTN);
            splitContainer1.Panel2.Show();

            ResizeToFit();
        }

        /// <summary>
        /// Sizes the control and the splitter to the parent and centres each control on its half.
        /// With a parent 800 wide, SplitterDistance is 400 and every control is centred at x = 200.
        /// Panel2's controls are stepped down in units of (height / count) / 2. One button in a
        /// 600-high parent is centred at y = 300; two buttons are centred at y = 150 and 300.
        /// </summary>
        public void ResizeToFit()
        {
            int Count = 1;
            this.Width = this.Parent.Width;
            this.Height = this.Parent.Height;
            this.Width = this.Parent.Width;
            this.Height = this.Parent.Height;

            splitContainer1.Width = this.Parent.Width;
            splitContainer1.Height = this.Parent.Height;

            splitContainer1.SplitterDistance = this.Parent.Width / 2;

            foreach (Control TempControl in splitContainer1.Panel1.Controls)
            {
                TempControl.Left = (this.Parent.Width / 4) - (TempControl.Width / 2);
            }

            foreach (Control TempControl in splitContainer1.Panel2.Controls)
            {
                TempControl.Left = (this.Parent.Width / 4) - (TempControl.Width / 2);
                // This uses integer division, so a parent 601 high with one button still gives a
                // centre of 300.
                TempControl.Top = ((this.Parent.Height / splitContainer1.Panel2.Controls.Count) / 2) * Count - (TempControl.Height / 2);
                Count++;
            }
        }

        private void BTN_SelectFile_Clicked(Object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            // The folder beside the program, wherever the program is started from.
            if (Directory.Exists(Path.Combine(Application.StartupPath, "Firmware Images")))
            {
                ofd.InitialDirectory = Path.Combine(Application.StartupPath, "Firmware Images");
            }

            
            // Filter entries alternate label and pattern. FilterIndex is one-based, so 2
            // preselects the *.firmware entry.
            ofd.Filter = "Firmware (*.Image) | *.Image | Firmware Files (*.firmware) | *.firmware";
            ofd.FilterIndex = 2;
            // With false, the process's current directory may be left at the folder the user
            // browsed to.
            ofd.RestoreDirectory = false;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Stored before the event is raised so that handlers see the new path.
                FileName = ofd.FileName;
                OnSelectionNext.Invoke(this, EventArgs.Empty);
            }          
            ofd.Dispose();
        }
    }
}

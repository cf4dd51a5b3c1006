/*
 * A user control for the first step. The left half shows a title, a translated caption and this
 * program's version; the right half holds one button. CreateView puts a fresh button into the
 * right panel and lays out both halves through ResizeToFit, which reads the parent's size.
 * Pressing the button marks it selected through UpdateButtons and then raises OnSelectionNext.
 */
namespace KWL_Update
{
    using System;
    using System.Data;
    using System.Text;
    using System.Resources;
    using System.Windows.Forms;

    public partial class IntroPanel : UserControl
    {
        public EventHandler OnSelectionNext;
        public EventHandler OnSelectionBack;

        TranslationManager Translator = new TranslationManager();

        public IntroPanel()
        {
            InitializeComponent();

            LBL_Inbetriebnahme.Text = Translator.GetString("Update");
            LBL_Beschreibung.Text = "Breezevent MultiPlex";
            // Application.ProductVersion is this program's own version, not the device firmware's.
            LBL_Version.Text = Translator.GetString("Version") + "  V" + Application.ProductVersion;

            splitContainer1.BorderStyle = BorderStyle.None;
        }

        public void CreateView()
        {


            ButtonWithoutIcon NewBTN = new ButtonWithoutIcon();
            NewBTN.BTN_Index = 0;
            NewBTN.ButtonSelectText(Translator.GetString("VerbindungUSB"));
            // Removing the handler before adding it keeps exactly one subscription.
            NewBTN.ButtonPressed -= new EventHandler(this.BTN_UseUSB_Clicked);
            NewBTN.ButtonPressed += new EventHandler(this.BTN_UseUSB_Clicked);

            

            // Clearing first leaves only the new button, so repeated calls do not stack buttons.
            splitContainer1.Panel2.Controls.Clear();
            splitContainer1.Panel2.Controls.Add(NewBTN);
            NewBTN.Parent = splitContainer1.Panel2;
            splitContainer1.Panel2.Show();

            ResizeToFit();
        }

        /// <summary>
        /// Same layout rule as InfoPanel.ResizeToFit. Each control is centred at a quarter of the
        /// parent width, and Panel2's controls are stepped down by (height / count) / 2.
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
                TempControl.Top = ((this.Parent.Height / splitContainer1.Panel2.Controls.Count) / 2) * Count - (TempControl.Height / 2);
                Count++;
            }
        }

        /// <summary>
        /// Marks the Panel2 button whose BTN_Index equals Selected and clears the rest. Every
        /// control in Panel2 is taken to be a ButtonWithoutIcon.
        /// </summary>
        private void UpdateButtons(UInt32 Selected)
        {
            foreach (object TempButton in splitContainer1.Panel2.Controls)
            {
                ButtonWithoutIcon TempBTN = TempButton as ButtonWithoutIcon;
                if (TempBTN.BTN_Index == Selected)
                {
                    TempBTN.IsSelected = true;
                }
                else
                {
                    TempBTN.IsSelected = false;
                }
            }
        }

        private void BTN_UseUSB_Clicked(Object sender, EventArgs e)
        {
            // The sender is the pressed button. Its index, 0 for the only button, selects it
            // before the next step is raised.
            ButtonWithoutIcon TempBTN = sender as ButtonWithoutIcon;
            UpdateButtons(TempBTN.BTN_Index);
            this.OnSelectionNext.Invoke(this, EventArgs.Empty);
        }


    }
}

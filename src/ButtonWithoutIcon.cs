using System;
using System.Drawing;
using System.Windows.Forms;

namespace KWL_Update
{
    /// <summary>
    /// Version 1.0.2
    /// Wrapper-Class for Windows.Forms.Button
    /// We provide a clean palette of colors for our designers, so they can use it to achieve the same look and feel
    /// across all touch devices
    /// </summary>
    public partial class ButtonWithoutIcon : UserControl
    {
        public ushort BTN_Index;
        public ushort BTN_SubIndex;

        /// <summary>
        /// This is a field, not an event, so any holder of the button can also replace or invoke
        /// it.
        /// </summary>
        public EventHandler ButtonPressed;

        public bool IsSelected;

        /// <summary>
        /// Creates a new Instance of this class
        /// </summary>
        public ButtonWithoutIcon()
        {
            InitializeComponent();

            this.BorderStyle = BorderStyle.None;
            // Hover uses the same blue at alpha 207 instead of 255, so it looks slightly lighter
            // than the normal background.
            this.BTN.FlatAppearance.MouseOverBackColor = Color.FromArgb(207, 0, 50, 160);
            this.BTN.BackColor = Color.FromArgb(255, 0, 50, 160);
            this.BTN.Margin = new Padding(0);

        }

        public void ButtonSelectText(String Text)
        {
            this.BTN.Text = Text;
        }


        private void BTN_Click(object sender, EventArgs e)
        {
            // ButtonPressed is a plain delegate field. A handler must be assigned before the first
            // click, or this call throws NullReferenceException.
            this.ButtonPressed(this, EventArgs.Empty);
        }

        private void ButtonWithoutIcon_MouseEnter(object sender, EventArgs e)
        {
        }

        private void ButtonWithoutIcon_MouseHover(object sender, EventArgs e)
        {
        }





    }
}

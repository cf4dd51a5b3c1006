/*
 * Shows a title and a detail text next to an error or info icon, and closes a host form when Ok is
 * pressed. A caller builds it with the texts and type, then calls AssignForm with the form that
 * hosts it. Until AssignForm runs, Ok closes the separate Form created when the field is
 * initialised, not the visible one.
 */
using System;
using System.Windows.Forms;

namespace KWL_Update.MessageBox
{
    public enum MessageErrorType
    {
        TypeError = 0,
        TypeInfo 
    }

    public partial class MessageError : UserControl
    {
        /// <summary>
        /// Starts as a new form that is never shown, so Ok only closes the real window after
        /// AssignForm replaces it.
        /// </summary>
        public Form myForm = new Form();

        /// <summary>
        /// MessageBox Controller you can set an error text that will be shown
        /// </summary>
        /// <param name="ErrorText">Will show the Text as error</param>
        public MessageError(String ErrorText, String ErrorInfo, MessageErrorType Type)
        {
            InitializeComponent();
            
            // An enum value outside the two named ones keeps the designer defaults: the info icon
            // and the texts "Fehler" and "Kommunikation".
            if (Type == MessageErrorType.TypeError)
            {
                PB_Error.Image = global::KWL_Update.Properties.Resources.errorsmall;
                LBL_Error.Text = ErrorText;
                LBL_ErrorInfo.Text = ErrorInfo;
            }
            else if (Type == MessageErrorType.TypeInfo)
            {
                PB_Error.SuspendLayout();
                PB_Error.Image = global::KWL_Update.Properties.Resources.infosmall;
                PB_Error.Refresh();
                PB_Error.ResumeLayout();
                LBL_Error.Text = ErrorText;
                LBL_ErrorInfo.Text = ErrorInfo;
            }
        }

        public void AssignForm(Form BaseForm)
        {
            myForm = BaseForm;
        }

        /// <summary>
        /// Wired to BTN_Ok.Click in InitializeComponent.
        /// </summary>
        private void OnButtonPressed(object sender, EventArgs e)
        {  
            myForm.Close();
        }     
    }
}

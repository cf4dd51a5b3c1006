/*
 * Maps an ApplicationErrorCodes_e value to two translated strings: a short heading from
 * GetErrorText and a longer description from GetErrorInfo. The code is kept in the public
 * ErrorCode field. It starts as ERROR_NONE, and the caller sets it before reading either method.
 * Both methods pick a resource key and resolve it through TranslationManager.GetString, so the
 * text comes from the Englisch resources that class selects.
 */
namespace KWL_Update
{
    using System.Text;
    using System.IO.Compression;
using System.Windows.Forms;    

    public class BackgroundWorkerInfo
    {
        /// <summary>
        /// Both methods read this on every call, so a change shows up in their next result at once.
        /// </summary>
        public ApplicationErrorCodes_e ErrorCode;
        /// <summary>
        /// Each instance has its own translator, which holds nothing but the chosen language.
        /// </summary>
        TranslationManager TranslateText = new TranslationManager();
        
        public BackgroundWorkerInfo()
        {
            ErrorCode = ApplicationErrorCodes_e.ERROR_NONE;    
        }

        /// <summary>
        /// Returns the heading. Every failing step listed gets key "Fehler" and ERROR_NONE gets
        /// "KeinFehler". ERROR_UPLOAD_PARAMETER_DATA gets "Hinweis", so a failed parameter upload
        /// is headed as a note rather than an error.
        /// </summary>
        public string GetErrorText()
        {
            // This "-" is replaced by every branch, the default one included.
            string ReturnString = "-";
            
            switch(ErrorCode)
            {
                case ApplicationErrorCodes_e.ERROR_ERASE_FLASH_MEMORY:
                case ApplicationErrorCodes_e.ERROR_FIRMWARE_NOT_COMPATIBLE:
                case ApplicationErrorCodes_e.ERROR_READ_PARAMETER_DATA:
                case ApplicationErrorCodes_e.ERROR_RESTART_DEVICE:
                case ApplicationErrorCodes_e.ERROR_RESTORE_DEFAULTS:
                case ApplicationErrorCodes_e.ERROR_START_BOOTLOADER:
                    ReturnString = TranslateText.GetString("Fehler");
                    break;

                case ApplicationErrorCodes_e.ERROR_NONE:
                    ReturnString = TranslateText.GetString("KeinFehler");
                    break;

                case ApplicationErrorCodes_e.ERROR_UPLOAD_PARAMETER_DATA:
                    ReturnString = TranslateText.GetString("Hinweis");
                    break;

                case ApplicationErrorCodes_e.ERROR_WRITE_APPLICATION_FILES:
                    ReturnString = TranslateText.GetString("Fehler");
                    break;

                case ApplicationErrorCodes_e.ERROR_WRITE_FIRMWARE:
                case ApplicationErrorCodes_e.ERROR_WRITE_FIRMWARE_INFO:
                    ReturnString = TranslateText.GetString("Fehler");
                    break;

                // Any code without a case here, ERROR_DELETE_APPLICATION_DATA included, gets key
                // "UnbekannterFehler".
                default:
                    ReturnString = TranslateText.GetString("UnbekannterFehler");
                    break;
            }

            return ReturnString;        
        }

        /// <summary>
        /// Returns the description, one resource key per code. Unlike GetErrorText, it has its own
        /// case for ERROR_DELETE_APPLICATION_DATA.
        /// </summary>
        public string GetErrorInfo()
        {
            string ReturnString = "-";

            switch (ErrorCode)
            {
                case ApplicationErrorCodes_e.ERROR_ERASE_FLASH_MEMORY:
                    ReturnString = TranslateText.GetString("FehlerFlashSpeicherLoeschen");
                    break;

                case ApplicationErrorCodes_e.ERROR_FIRMWARE_NOT_COMPATIBLE:
                    ReturnString = TranslateText.GetString("FehlerFirmwareKompatibilitaet");
                    break;

                // ERROR_NONE does no lookup: the literal "-" is returned untranslated.
                case ApplicationErrorCodes_e.ERROR_NONE:
                    ReturnString  ="-";
                    break;

                case ApplicationErrorCodes_e.ERROR_READ_PARAMETER_DATA:
                    ReturnString = TranslateText.GetString("FehlerParameterDatenLesen");
                    break;

                case ApplicationErrorCodes_e.ERROR_RESTART_DEVICE:
                    ReturnString = TranslateText.GetString("FehlerNeustart");
                    break;

                case ApplicationErrorCodes_e.ERROR_RESTORE_DEFAULTS:
                    ReturnString = TranslateText.GetString("FehlerWerkseinstellungen");
                    break;

                case ApplicationErrorCodes_e.ERROR_START_BOOTLOADER:
                    ReturnString = TranslateText.GetString("FehlerStartBootloader");
                    break;

                case ApplicationErrorCodes_e.ERROR_UPLOAD_PARAMETER_DATA:
                    ReturnString = TranslateText.GetString("FehlerParameterDatenSchreiben");
                    break;

                case ApplicationErrorCodes_e.ERROR_DELETE_APPLICATION_DATA:
                    ReturnString = TranslateText.GetString("FehlerAppDatenLoeschen");
                    break;

                case ApplicationErrorCodes_e.ERROR_WRITE_APPLICATION_FILES:
                    ReturnString = TranslateText.GetString("FehlerAppDatenSchreiben");
                    break;

                case ApplicationErrorCodes_e.ERROR_WRITE_FIRMWARE:
                    ReturnString = TranslateText.GetString("FehlerFirmwareSchreiben");
                    break;

                case ApplicationErrorCodes_e.ERROR_WRITE_FIRMWARE_INFO:
                    ReturnString = TranslateText.GetString("FehlerFirmwareInfoSchreiben");
                    break;

                // Any other value, such as an integer cast that matches no member, gets key
                // "FehlerUnbekannt", which differs from GetErrorText's default key.
                default:
                    ReturnString = TranslateText.GetString("FehlerUnbekannt");
                    break;
            }

            

            return ReturnString;
        }
    }
}

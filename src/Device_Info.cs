/*
 * Holds firmware facts read from a device and formats two of them for display.
 * GetFirmwareVersionString builds a dotted version from the two version numbers. GetUpdateDateTime
 * unpacks a bit-packed timestamp into a short date and time. IsValidFirmwareInfo starts true; when
 * it is false, the version is shown as a dash.
 */
namespace KWL_Update
{
    using System;
    using System.Text;

    [Serializable]
    public class Device_Info
    {
        /// <summary>
        /// Only GetFirmwareVersionString checks this flag; GetUpdateDateTime decodes the timestamp
        /// regardless.
        /// </summary>
        public bool IsValidFirmwareInfo;
        public string DeviceInfoText;

        public string FirmwareName;
        public UInt32 FirmwareVersionHigh;
        public UInt32 FirmwareVersionLow;
        public UInt32 FirmwareChecksum;
        public UInt32 FirmwareSize;
        public UInt32 FirmwareUpdateDateTime;

        TranslationManager Translator = new TranslationManager();

        public Device_Info()
        {
            DeviceInfoText = "";
            
            FirmwareName = "";
            FirmwareChecksum = 0;
            FirmwareSize = 0;
            FirmwareVersionHigh = 0;
            FirmwareVersionLow = 0;
            FirmwareUpdateDateTime = 0;

            IsValidFirmwareInfo = true;
        }

        public string GetFirmwareVersionString()
        {
            string ReturnString = "";

            if (IsValidFirmwareInfo)
            {
                // FirmwareVersionLow carries the last two parts. High 1 and Low 23 give "1.2.3"
                // after the translated prefix, while Low 105 gives "1.10.5".
                ReturnString = (Translator.GetString("Version") + " ") + FirmwareVersionHigh.ToString();
                ReturnString += ".";
                ReturnString += (FirmwareVersionLow / 10).ToString();
                ReturnString += ".";
                ReturnString += (FirmwareVersionLow % 10).ToString();
            }
            else
            {
                ReturnString = Translator.GetString("Version") + " -";
            }


            return ReturnString;
        }

        public string GetUpdateDateTime()
        {
            string ReturnString = "";
            UInt32 UpdateDateTime = FirmwareUpdateDateTime;
            int Day;
            int Month;
            int Year;
            int Hour;
            int Min;

            // Fields run from the lowest bit up: minute 6 bits, hour 5, day 5, month 4, and the
            // remaining 12 bits hold the year.
            Min = (int)(UpdateDateTime & 0x3F);
            UpdateDateTime = UpdateDateTime >> 6;
            Hour = (int)(UpdateDateTime & 0x1F);
            UpdateDateTime = UpdateDateTime >> 5;
            Day = (int)(UpdateDateTime & 0x1F);
            UpdateDateTime = UpdateDateTime >> 5;
            Month = (int)(UpdateDateTime & 0x0F);
            UpdateDateTime = UpdateDateTime >> 4;
            Year = (int)(UpdateDateTime);

            // DateTime rejects impossible fields, so a raw value of 0 (year 0, month 0, day 0)
            // lands in the catch and is shown as "-".
            try
            {
                DateTime newDateTime = new System.DateTime(Year, Month, Day, Hour, Min, 0);
                // Formatted with the current culture's short date and short time patterns.
                ReturnString = newDateTime.ToShortDateString() + " " + newDateTime.ToShortTimeString();
            }
            catch
            {
                ReturnString = "-";
            }

            return ReturnString;
        }
    }
}

/*
 * Checks the program's user-facing texts without starting its window: every error code must have a
 * non-empty English heading and message, and device info must format its version and update time,
 * falling back to dashes when the firmware info is missing.
 */
using System;
using Xunit;

namespace KWL_Update.Tests
{
    public class TextTests
    {
        [Fact]
        public void EveryErrorCodeHasAnEnglishHeadingAndMessage()
        {
            // Enum.GetValues yields every declared code, so a code added without texts fails here,
            // named by the code in the assertion message.
            foreach (ApplicationErrorCodes_e code in Enum.GetValues(typeof(ApplicationErrorCodes_e)))
            {
                BackgroundWorkerInfo info = new BackgroundWorkerInfo { ErrorCode = code };
                Assert.False(string.IsNullOrEmpty(info.GetErrorText()), code.ToString());
                Assert.False(string.IsNullOrEmpty(info.GetErrorInfo()), code.ToString());
            }
        }

        [Fact]
        public void DeviceInfoSplitsTheLowVersionAndShowsDashesForMissingInfo()
        {
            Device_Info info = new Device_Info { FirmwareVersionHigh = 2, FirmwareVersionLow = 15, FirmwareUpdateDateTime = 2119400094 };
            DateTime packed = new DateTime(2021, 3, 15, 10, 30, 0);
            // The low version is split into its digits, so high 2 and low 15 read as "2.1.5".
            Assert.Equal("Version 2.1.5", info.GetFirmwareVersionString());
            Assert.Equal(packed.ToShortDateString() + " " + packed.ToShortTimeString(), info.GetUpdateDateTime());

            // With the all-ones time and the info marked invalid, both the date and the version
            // fall back to a dash.
            info.FirmwareUpdateDateTime = 0xFFFFFFFF;
            info.IsValidFirmwareInfo = false;
            Assert.Equal("-", info.GetUpdateDateTime());
            Assert.Equal("Version -", info.GetFirmwareVersionString());
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Bootloader;
using TALTEDEX.Interface;
using Xunit;

namespace KWL_Update.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// These are the steps that flashing shows in the progress list, in order. An update
        /// started from a running application wraps them in steps that read the settings before and
        /// restore them after.
        /// </summary>
        static readonly string[] FlashSteps = { "Checking compatibility", "Erasing flash memory", "Transferring firmware", "Writing firmware information", "Starting firmware", "Restoring factory settings" };
        /// <summary>
        /// These lines describe the firmware the device has before the update. NewLines match the
        /// defaults of UpdateFiles.Firmware: version low 24 shows as 1.2.4, and two 512-byte pages
        /// give size 1024.
        /// </summary>
        static readonly string[] OldLines = { "Type KWL-Box", "Version 1.2.3", "Size 126976", "Checksum 0x1A2B3C4D" };
        static readonly string[] NewLines = { "Type KWL-Box", "Version 1.2.4", "Size 1024", "Checksum 0x5EED1234" };

        /// <summary>Connects, chooses the file, presses Start and gives the progress screen.</summary>
        static UpdateProcessPanel Start(RunningProgram program, string file)
        {
            // Press and ChooseFile act on the screen shown at that moment, so each step first
            // waits for the screen it needs.
            program.WaitForScreen<IntroPanel>();
            program.Press("USB connection");
            program.ChooseFile(file);
            program.WaitForScreen<FileOpenPanel>();
            program.Press("Start");
            return program.WaitForScreen<UpdateProcessPanel>();
        }

        static void AssertFlashed(Bootloader.FirmwareFile file)
        {
            // Flash maps each written page address to its words. Exactly the file's page addresses
            // must appear, compared in ascending order.
            Dictionary<uint, uint[]> flash = StandInUsbDevice.OnBus().Flash;
            Assert.Equal(file.Data.Select(d => d.Address), flash.Keys.OrderBy(a => a));
            foreach (Bootloader.DataBlock page in file.Data)
            {
                // A 512-byte page is 128 words of 4 bytes read in the machine's byte order. Page
                // 0's first word is therefore built from bytes 0,1,2,3.
                Assert.Equal(Enumerable.Range(0, 128).Select(i => BitConverter.ToUInt32(page.Data, i * 4)), flash[page.Address]);
            }
        }

        static uint Setting(UInt16 id)
        {
            // Opens its own bus connection and reads the parameter from the first device found, so
            // the value comes from the device itself rather than from the program's copy.
            TALTEDEXParaInterface bus = new TALTEDEXParaInterface();
            bus.UsbLookForDevices(StandInUsbDevice.VendorId, -1);
            bus.Devices[0].DeviceInitialize(true, true);
            return bus.Devices[0].Parameters[id].ReadFromDevice<uint>(0);
        }

        [Fact]
        public void Job6_UpdateFlashesTheFirmwareKeepsTheSettingsAndShowsTheSummary()
        {
            using (RunningProgram program = new RunningProgram("app"))
            {
                Bootloader.FirmwareFile file = UpdateFiles.Firmware();
                UpdateProcessPanel progress = Start(program, UpdateFiles.Save(file, program.SettingsFolder));
                UpdateSummayPanel summary = program.WaitForScreen<UpdateSummayPanel>(120);

                // From a running application, the update reads the settings and enters bootloader
                // mode. It then flashes, transfers the settings back, saves them and restarts.
                Assert.Equal(new[] { "Starting update", "Reading parameter data", "Starting bootloader mode" }
                    .Concat(FlashSteps).Concat(new[] { "Transferring parameter data", "Saving settings", "Restarting the system", "Update completed" }),
                    program.Lists(progress)[0]);
                // The newest line is selected, which scrolls it into view.
                Assert.Equal(program.Lists(progress)[0].Length - 1, program.Ui(() => RunningProgram.All(progress).OfType<ListBox>().Single().SelectedIndex));
                // Every progress bar on the screen must end at 100.
                Assert.All(program.Ui(() => RunningProgram.All(progress).OfType<ProgressBar>().Select(b => b.Value).ToList()), value => Assert.Equal(100, value));
                // This XML file must not exist in the settings folder once the update has
                // finished.
                Assert.False(File.Exists(Path.Combine(program.SettingsFolder, "HERMESelectronic", "KWL24031517_2024-03-15.xml")));

                List<string[]> lists = program.Lists(summary);
                // The summary's first list shows the firmware before the update and the second
                // shows the new firmware. The new list's fifth line starts with today's date as
                // the last update.
                Assert.Equal(OldLines, lists[0].Take(4));
                Assert.Equal(NewLines, lists[1].Take(4));
                Assert.StartsWith("Last update " + DateTime.Now.ToShortDateString(), lists[1][4]);
                AssertFlashed(file);
                // Fan stage and comfort temperature read back as 3 and 23, so the parameters
                // survived the flash.
                Assert.Equal(3u, Setting(StandInUsbDevice.FanStage));
                Assert.Equal(23u, Setting(StandInUsbDevice.ComfortTemperature));
            }
        }

        [Fact]
        public void Job6a_DeviceInBootloaderModeIsUpdatedFromTheCompatibilityCheckOn()
        {
            using (RunningProgram program = new RunningProgram("bootloader"))
            {
                Bootloader.FirmwareFile file = UpdateFiles.Firmware();
                UpdateProcessPanel progress = Start(program, UpdateFiles.Save(file, program.SettingsFolder));
                UpdateSummayPanel summary = program.WaitForScreen<UpdateSummayPanel>(120);

                // A device already in bootloader mode starts at the compatibility check, with no
                // settings to read or restore. Afterwards it must have left bootloader mode.
                Assert.Equal(FlashSteps.Concat(new[] { "Restarting the system", "Update completed" }), program.Lists(progress)[0]);
                Assert.Equal(NewLines, program.Lists(summary)[1].Take(4));
                AssertFlashed(file);
                Assert.False(StandInUsbDevice.OnBus().InBootloader);
            }
        }

        [Fact]
        public void Job6b_SameFirmwareIsNotFlashedAgain()
        {
            using (RunningProgram program = new RunningProgram("app"))
            {
                // Version 1.2.3 with checksum 0x1A2B3C4D is what the device already runs, as
                // OldLines shows. The program therefore goes straight to restarting, and nothing
                // is flashed.
                UpdateProcessPanel progress = Start(program, UpdateFiles.Save(UpdateFiles.Firmware(versionLow: 23, checksum: 0x1A2B3C4D), program.SettingsFolder));
                UpdateSummayPanel summary = program.WaitForScreen<UpdateSummayPanel>(60);

                Assert.Equal(new[] { "Starting update", "Restarting the system", "Update completed" }, program.Lists(progress)[0]);
                Assert.Equal(OldLines, program.Lists(summary)[1].Take(4));
                Assert.Empty(StandInUsbDevice.OnBus().Flash);
            }
        }

        [Fact]
        public void Job6e_FirmwareForOtherProductsGivesTheCompatibilityErrorThenTheErrorScreen()
        {
            using (RunningProgram program = new RunningProgram("app"))
            {
                // The product id range ends one below the device's id, so the device falls outside
                // it.
                Start(program, UpdateFiles.Save(UpdateFiles.Firmware(productIdEnd: StandInUsbDevice.ProductId - 1), program.SettingsFolder));

                // CloseMessage gives the heading first and the message second. After Ok the error
                // screen follows, and nothing has been written to flash.
                Assert.Equal(new[] { "Error", "This firmware is not made for the connected device." }, program.CloseMessage(60));
                program.WaitForScreen<ErrorPanel>();
                Assert.Empty(StandInUsbDevice.OnBus().Flash);
            }
        }

        [Fact]
        public void Job7_ImageUpdateStoresEveryApplicationFileOnTheDevice()
        {
            using (RunningProgram program = new RunningProgram("app"))
            {
                Bootloader.FirmwareFile file = UpdateFiles.Firmware();
                // Two files of different sizes, one inside a folder, let the test check both names
                // and contents on the device.
                Dictionary<string, byte[]> applicationFiles = new Dictionary<string, byte[]>
                {
                    { "web/index.html", Enumerable.Range(0, 640).Select(i => (byte)"<html>fan</html>"[i % 16]).ToArray() },
                    { "logo.bin", Enumerable.Range(0, 771).Select(i => (byte)(i * 31)).ToArray() },
                };
                UpdateProcessPanel progress = Start(program, UpdateFiles.SaveImage(file, program.SettingsFolder, applicationFiles));
                program.WaitForScreen<UpdateSummayPanel>(180);

                // Skip(11) drops the 3 opening steps, the 6 flash steps and the 2 settings steps.
                // An image update then deletes and rewrites the application data before
                // restarting.
                Assert.Equal(new[] { "Restarting the system", "Deleting application data", "Transferring new application data", "System restart in progress", "Update completed" },
                    program.Lists(progress)[0].Skip(11));
                AssertFlashed(file);
                Dictionary<string, byte[]> stored = StandInUsbDevice.OnBus().Files;
                // Stored names get an S:\ prefix and the folder's slash becomes an underscore, so
                // web/index.html is stored as S:\web_index.html.
                Assert.Equal(new[] { @"S:\logo.bin", @"S:\web_index.html" }, stored.Keys.OrderBy(k => k));
                Assert.Equal(applicationFiles["web/index.html"], stored[@"S:\web_index.html"]);
                Assert.Equal(applicationFiles["logo.bin"], stored[@"S:\logo.bin"]);
            }
        }
    }
}

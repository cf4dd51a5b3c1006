/*
 * xUnit tests of opening update files. Every test except the last starts the program through
 * Connected, which leaves it on the info screen. The tests then choose firmware files or images
 * made by UpdateFiles and check the compare screen, or the read error and the error screen for bad
 * files. The last test calls Bootloader.LoadFirmwareFile directly, without the program. Each
 * RunningProgram is disposed by its using block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TALTEDEX.Bootloader;
using Xunit;

namespace KWL_Update.Tests
{
    public class FileTests
    {
        /// <summary>
        /// Device column of the compare screen. Name, size and checksum are the values
        /// StandInUsbDevice gives its firmware registers. Only the first four entries of that list
        /// are compared.
        /// </summary>
        static readonly string[] DeviceLines = { "Type KWL-Box", "Version 1.2.3", "Size 126976", "Checksum 0x1A2B3C4D" };

        /// <summary>
        /// The caller owns the returned program and must dispose it. The "app" argument is the same
        /// one ProgramTests uses when it expects a device to be found.
        /// </summary>
        static RunningProgram Connected()
        {
            RunningProgram program = new RunningProgram("app");
            program.WaitForScreen<IntroPanel>();
            program.Press("USB connection");
            program.WaitForScreen<InfoPanel>();
            return program;
        }

        /// <summary>
        /// Expected file column, in order and complete. Size and checksum are fixed here, so the
        /// files from UpdateFiles.Firmware must carry exactly these values. Only the version
        /// varies: 1.2.4 for the default file, 1.2.5 for versionLow 25.
        /// </summary>
        static string[] FileLines(string version)
        {
            return new[] { "Type KWL-Box", "Version " + version, "Size 1024", "Checksum 0x5EED1234", "Created " + UpdateFiles.Firmware().Header.CreationDate };
        }

        /// <summary>
        /// Callers must be on the compare screen, since Back is pressed first to return to the info
        /// screen. The message box must be closed before the error screen is awaited, the same
        /// order Job2e uses for the connection error.
        /// </summary>
        static void GoBackAndChooseUnreadable(RunningProgram program, string name, byte[] content)
        {
            program.Press("Back");
            string broken = Path.Combine(program.SettingsFolder, name);
            File.WriteAllBytes(broken, content);
            program.ChooseFile(broken);
            Assert.Equal(new[] { "Error", "The file could not be read." }, program.CloseMessage());
            program.WaitForScreen<ErrorPanel>();
        }

        [Fact]
        public void Job3_FirmwareFileShowsTheCompareScreen()
        {
            using (RunningProgram program = Connected())
            {
                // UpdateFiles.Save returns the path it wrote, and that path goes straight to the
                // file chooser.
                program.ChooseFile(UpdateFiles.Save(UpdateFiles.Firmware(), program.SettingsFolder));
                FileOpenPanel compare = program.WaitForScreen<FileOpenPanel>();
                List<string[]> lists = program.Lists(compare);
                // lists[1] is the device column and lists[0] the file column. Take(4) lets the
                // device column hold more lines than are checked.
                Assert.Equal(DeviceLines, lists[1].Take(4));
                Assert.Equal(FileLines("1.2.4"), lists[0]);
                Assert.Equal(new[] { "Start", "Back" }, program.Buttons(compare));
            }
        }

        [Fact]
        public void Job3e_UnreadableFileAfterAGoodOneGivesTheReadErrorThenTheErrorScreen()
        {
            using (RunningProgram program = Connected())
            {
                // A good file is opened first so the broken one is chosen from a state where a
                // file was already loaded.
                program.ChooseFile(UpdateFiles.Save(UpdateFiles.Firmware(), program.SettingsFolder));
                program.WaitForScreen<FileOpenPanel>();
                GoBackAndChooseUnreadable(program, "broken.firmware", Encoding.ASCII.GetBytes("not a firmware file"));
            }
        }

        [Fact]
        public void Job4_ImageShowsItsFirmwareAndAnImageThatDoesNotDecryptGivesTheReadError()
        {
            using (RunningProgram program = Connected())
            {
                // The image carries one small file. Only its firmware header shows on the compare
                // screen.
                program.ChooseFile(UpdateFiles.SaveImage(UpdateFiles.Firmware(), program.SettingsFolder, new Dictionary<string, byte[]> { { "a.txt", new byte[] { 1 } } }));
                FileOpenPanel compare = program.WaitForScreen<FileOpenPanel>();
                Assert.Equal(FileLines("1.2.4"), program.Lists(compare)[0]);
                // 64 zero bytes stand in for an image that does not decrypt. It must give the same
                // read error as a broken firmware file.
                GoBackAndChooseUnreadable(program, "broken.Image", new byte[64]);
            }
        }

        [Fact]
        public void Job5_BackLeadsToTheInfoScreenReadyForAnImage()
        {
            using (RunningProgram program = Connected())
            {
                program.ChooseFile(UpdateFiles.Save(UpdateFiles.Firmware(), program.SettingsFolder));
                program.WaitForScreen<FileOpenPanel>();
                program.Press("Back");
                InfoPanel info = program.WaitForScreen<InfoPanel>();
                // After Back only "Select file" is offered, just as on the first visit.
                Assert.Equal(new[] { "Select file" }, program.Buttons(info));
                // An image with no files at all is still accepted, and its firmware version is
                // shown.
                program.ChooseFile(UpdateFiles.SaveImage(UpdateFiles.Firmware(versionLow: 25), program.SettingsFolder, new Dictionary<string, byte[]>()));
                FileOpenPanel compare = program.WaitForScreen<FileOpenPanel>();
                Assert.Equal(FileLines("1.2.5"), program.Lists(compare)[0]);
            }
        }

        [Fact]
        public void Job10_LoadFirmwareFileFillsHeaderAndPagesOrGivesFalse()
        {
            // A fixed temporary folder. It is deleted recursively at the end.
            string folder = Path.Combine(Path.GetTempPath(), "kwl-tests-job10");
            Bootloader.FirmwareFile file = UpdateFiles.Firmware();
            Bootloader loader = new Bootloader();

            Assert.True(loader.LoadFirmwareFile(UpdateFiles.Save(file, folder)));
            Assert.Equal(file.Header.FirmwareCrc, loader.FwHeader.FirmwareCrc);
            Assert.Equal(file.Header.VersionLow, loader.FwHeader.VersionLow);
            // Assert.Equal compares sequences in order, so the pages must keep the order and
            // addresses of the file's data blocks.
            Assert.Equal(file.Data.Select(d => d.Address), loader.firmware.Keys);
            // The second data block of the test file sits 512 past PageBase.
            Assert.Equal(file.Data[1].Data, loader.firmware[UpdateFiles.PageBase + 512]);

            // A missing file and a file cut off after its opening tag must both give false rather
            // than throw.
            Assert.False(new Bootloader().LoadFirmwareFile(Path.Combine(folder, "missing.firmware")));
            File.WriteAllText(Path.Combine(folder, "broken.firmware"), "<FirmwareFile>");
            Assert.False(new Bootloader().LoadFirmwareFile(Path.Combine(folder, "broken.firmware")));
            Directory.Delete(folder, true);
        }
    }
}

/*
 * xUnit tests of the program window. They cover the start screen, connecting with a device
 * (argument "app") and without one (null), leaving through the error screen, and keeping buttons
 * centred when the window is resized. Each test waits for the screen it expects before acting, and
 * reads controls through program.Ui.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace KWL_Update.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Job1_StartShowsTheIntroScreenInEnglish()
        {
            using (RunningProgram program = new RunningProgram(null))
            {
                // The window title is read before any screen is awaited.
                Assert.Equal("MultiPlex Update Software", program.Ui(() => program.Form.Text));
                IntroPanel intro = program.WaitForScreen<IntroPanel>();
                var texts = program.Texts(intro);
                Assert.Contains("Update", texts);
                // Two spaces after "Version" are part of the expected text.
                Assert.Contains(texts, t => t.StartsWith("Version  V"));
                // No label on the intro screen may be null or empty.
                Assert.DoesNotContain(texts, string.IsNullOrEmpty);
                Assert.Equal(new[] { "USB connection" }, program.Buttons(intro));
            }
        }

        [Fact]
        public void Job2_ConnectShowsTheFirmwareThatTheDeviceReports()
        {
            using (RunningProgram program = new RunningProgram("app"))
            {
                program.WaitForScreen<IntroPanel>();
                program.Press("USB connection");
                InfoPanel info = program.WaitForScreen<InfoPanel>();
                // The expected text uses the current culture's short date and time formats, so the
                // test passes under any regional setting. Assert.Equal needs these five texts in
                // exactly this order and count.
                DateTime updated = new DateTime(2024, 3, 15, 10, 30, 0);
                Assert.Equal(new[] { "Last update" + Environment.NewLine + updated.ToShortDateString() + " " + updated.ToShortTimeString(),
                    "Checksum 0x1A2B3C4D", "Size 126976 Bytes", "Device information", "Version 1.2.3" }, program.Texts(info));
                Assert.Equal(new[] { "Select file" }, program.Buttons(info));
            }
        }

        [Fact]
        public void Job2e_NoDeviceGivesTheConnectionErrorThenTheErrorScreen()
        {
            using (RunningProgram program = new RunningProgram(null))
            {
                program.WaitForScreen<IntroPanel>();
                program.Press("USB connection");
                // The message box is expected, and closed, before the error screen is looked for.
                Assert.Equal(new[] { "Connection error", "No device was found on the USB connection." }, program.CloseMessage());
                ErrorPanel error = program.WaitForScreen<ErrorPanel>();
                Assert.Contains("The update could not be carried out", program.Texts(error));
                Assert.Equal(new[] { "Exit" }, program.Buttons(error));
            }
        }

        [Fact]
        public void Job8_ExitOnTheErrorScreenClosesTheProgram()
        {
            using (RunningProgram program = new RunningProgram(null))
            {
                program.WaitForScreen<IntroPanel>();
                program.Press("USB connection");
                program.CloseMessage();
                program.WaitForScreen<ErrorPanel>();
                program.Press("Exit");
                // WaitForExit must report true within its limit of 10.
                Assert.True(program.WaitForExit(10));
            }
        }

        [Fact]
        public void Job9_ResizingRecentresTheCurrentScreen()
        {
            using (RunningProgram program = new RunningProgram("app"))
            {
                program.WaitForScreen<IntroPanel>();
                program.Press("USB connection");
                InfoPanel info = program.WaitForScreen<InfoPanel>();
                // Single throws unless the info screen holds exactly one SplitContainer.
                SplitContainer halves = program.Ui(() => info.Controls.OfType<SplitContainer>().Single());
                // Gives the centre of the first button in Panel2, relative to the info screen.
                // Only X adds the panel's offset; Y uses the button's own top.
                Func<Point> centre = () => program.Ui(() =>
                {
                    Control button = halves.Panel2.Controls[0];
                    return new Point(halves.Panel2.Left + button.Left + button.Width / 2, button.Top + button.Height / 2);
                });
                Point before = centre();
                // Resizing the form must move the button. Its centre must then lie within 8 pixels
                // of three quarters of the screen width and half its height. For example, a screen
                // 1000 wide puts X between 742 and 758.
                program.Ui(() => program.Form.Size = new Size(1000, 760));
                Point after = centre();
                int width = program.Ui(() => info.Width), height = program.Ui(() => info.Height);
                Assert.NotEqual(before, after);
                Assert.InRange(after.X - width * 3 / 4, -8, 8);
                Assert.InRange(after.Y - height / 2, -8, 8);
            }
        }
    }
}

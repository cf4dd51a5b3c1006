using System.Linq;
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
                Assert.Equal("MultiPlex Update Software", program.Ui(() => program.Form.Text));
                IntroPanel intro = program.WaitForScreen<IntroPanel>();
                var texts = program.Texts(intro);
                Assert.Contains("Update", texts);
                Assert.Contains(texts, t => t.StartsWith("Version  V"));
                Assert.DoesNotContain(texts, string.IsNullOrEmpty);
                Assert.Equal(new[] { "USB connection" }, program.Buttons(intro));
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
                Assert.True(program.WaitForExit(10));
            }
        }
    }
}

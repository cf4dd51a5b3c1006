using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using KWL_Update;
using TALTEDEX.Interface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KWL_Update.Tests
{
    /// <summary>
    /// Runs the program as a user starts it (Program.Main on its own STA thread) with the stand-in
    /// device set by STANDIN_USB_DEVICE, and drives it through its controls. Each run gets a new
    /// device and its own settings folder (ApplicationData).
    /// </summary>
    sealed class RunningProgram : IDisposable
    {
        public readonly string SettingsFolder = Path.Combine(Path.GetTempPath(), "kwl-tests-" + Guid.NewGuid().ToString("N"));
        public readonly Form1 Form;
        readonly Thread thread;

        public RunningProgram(string device)
        {
            Environment.SetEnvironmentVariable("STANDIN_USB_DEVICE", device);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", SettingsFolder);
            StandInUsbDevice.Unplug();
            thread = new Thread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Form = WaitFor(() => Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.IsHandleCreated && f.Visible), 30);
        }

        public static T WaitFor<T>(Func<T> find, int seconds) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            for (;;)
            {
                T found = find();
                if (found != null)
                {
                    return found;
                }
                Assert.True(DateTime.Now < end, "timed out waiting for " + typeof(T).Name);
                Thread.Sleep(100);
            }
        }

        public T Ui<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        /// <summary>The panel that the window shows now.</summary>
        public Control Screen
        {
            get
            {
                return Ui(() => Form.Controls.OfType<SplitContainer>().First().Panel2.Controls.OfType<SplitContainer>().First().Panel1.Controls.Cast<Control>().FirstOrDefault());
            }
        }

        public T WaitForScreen<T>(int seconds = 20) where T : Control
        {
            return WaitFor(() => Screen as T, seconds);
        }

        /// <summary>Texts of the screen's labels and list lines, in order.</summary>
        public List<string> Texts(Control screen)
        {
            return Ui(() => All(screen).SelectMany(c => c is ListBox ? ((ListBox)c).Items.Cast<object>().Select(i => i.ToString()) : c is Label ? new[] { c.Text } : new string[0]).ToList());
        }

        public List<string> Buttons(Control screen)
        {
            return Ui(() => All(screen).OfType<ButtonWithoutIcon>().Select(b => b.BTN.Text).ToList());
        }

        /// <summary>Clicks the screen's button with this text, as the user does.</summary>
        public void Press(string text)
        {
            Button button = Ui(() => All(Screen).OfType<ButtonWithoutIcon>().Single(b => b.BTN.Text == text).BTN);
            Form.BeginInvoke((Action)button.PerformClick);
        }

        /// <summary>Picks a file on the info screen, as the file dialog's OK does.</summary>
        public void ChooseFile(string path)
        {
            InfoPanel info = WaitForScreen<InfoPanel>();
            Form.BeginInvoke((Action)(() =>
            {
                info.FileName = path;
                info.OnSelectionNext.Invoke(info, EventArgs.Empty);
            }));
        }

        /// <summary>Waits for the message dialog, closes it with its Ok button and gives its two texts.</summary>
        public string[] CloseMessage(int seconds = 20)
        {
            KWL_Update.MessageBox.MessageError message = WaitFor(() => Ui(() => Application.OpenForms.Cast<Form>()
                .SelectMany(f => f.Controls.OfType<KWL_Update.MessageBox.MessageError>()).FirstOrDefault(m => m.Visible)), seconds);
            string[] texts = Ui(() => message.Controls.OfType<Label>().Select(l => l.Text).Reverse().ToArray());
            Button ok = Ui(() => message.Controls.OfType<Button>().Single());
            Form.BeginInvoke((Action)ok.PerformClick);
            return texts;
        }

        public bool WaitForExit(int seconds)
        {
            return thread.Join(seconds * 1000);
        }

        static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control inner in All(child))
                {
                    yield return inner;
                }
            }
        }

        public void Dispose()
        {
            if (thread.IsAlive)
            {
                Form.BeginInvoke((Action)Form.Close);
                thread.Join(10000);
            }
            Directory.Delete(SettingsFolder, true);
        }
    }
}

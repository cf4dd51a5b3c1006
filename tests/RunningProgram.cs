using System;
using System.Collections.Concurrent;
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
    /// Runs the program as a user starts it (Program.Main on an STA thread of its own) with the
    /// stand-in device set by STANDIN_USB_DEVICE, and drives it through its controls. Each run gets
    /// a new device and its own settings folder (ApplicationData). All runs share one UI thread,
    /// because Mono's WindowsFormsSynchronizationContext posts to the first UI thread of a process.
    /// </summary>
    sealed class RunningProgram : IDisposable
    {
        static readonly BlockingCollection<Action> Runs = new BlockingCollection<Action>();
        static readonly Thread UiThread = StartUiThread();

        public readonly string SettingsFolder = Path.Combine(Path.GetTempPath(), "kwl-tests-" + Guid.NewGuid().ToString("N"));
        public readonly Form1 Form;
        readonly ManualResetEvent exited = new ManualResetEvent(false);

        public RunningProgram(string device)
        {
            Environment.SetEnvironmentVariable("STANDIN_USB_DEVICE", device);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", SettingsFolder);
            StandInUsbDevice.Unplug();
            Runs.Add(() =>
            {
                try
                {
                    typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
                }
                finally
                {
                    exited.Set();
                }
            });
            Form = WaitFor(() => Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.IsHandleCreated && f.Visible), 30);
        }

        static Thread StartUiThread()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action run in Runs.GetConsumingEnumerable())
                {
                    run();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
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

        public List<string> Texts(Control screen)
        {
            return Ui(() => All(screen).OfType<Label>().Select(l => l.Text).ToList());
        }

        /// <summary>The lines of each list on the screen, in the order of its controls.</summary>
        public List<string[]> Lists(Control screen)
        {
            return Ui(() => All(screen).OfType<ListBox>().Select(l => l.Items.Cast<object>().Select(i => i.ToString()).ToArray()).ToList());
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
            return exited.WaitOne(seconds * 1000);
        }

        public static IEnumerable<Control> All(Control control)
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
            if (!exited.WaitOne(0))
            {
                Form.BeginInvoke((Action)(() =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                    {
                        form.Close();
                    }
                }));
                exited.WaitOne(10000);
            }
            Directory.Delete(SettingsFolder, true);
        }
    }
}

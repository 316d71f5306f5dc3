using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommandDemo;
using ReaderStandIn;
using Xunit;

// The window tests share the serial link name and the discovery ports: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Opens CommandForm on a UI thread, as Program.Main does, with a stand-in reader on a free
    /// port; a test acts on the controls by Name, as a user does, from its own thread.
    /// </summary>
    public sealed class Window : IDisposable
    {
        private static Control host;

        public readonly CommandForm Form;
        public readonly ReaderModule Reader;
        public readonly int Port;

        /// <summary>
        /// beforeOpen gets the reader's port and runs before the window loads.
        /// </summary>
        public Window(bool startReader = true, Action<int> beforeOpen = null)
        {
            Port = FreePort();
            if (startReader)
            {
                Reader = new ReaderModule(Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tags.txt"));
                Reader.Start();
            }
            if (beforeOpen != null)
            {
                beforeOpen(Port);
            }
            CommandForm form = null;
            Host().Invoke(new Action(() =>
            {
                form = new CommandForm();
                form.Show();
            }));
            Form = form;
        }

        private static Control Host()
        {
            if (host == null)
            {
                // The window reads its texts beside the program, and the program here is the test
                // host: the texts are loaded from beside the tests instead.
                DotNet.Utilities.ResourceManagerWrapper.Instance.LoadResources(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Localization"));
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread ui = new Thread(() =>
                {
                    Control control = new Control();
                    control.CreateControl();
                    host = control;
                    ready.Set();
                    Application.Run();
                });
                ui.IsBackground = true;
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                ready.WaitOne();
            }
            return host;
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// A control by Name, or a component (menu item) by its field name.
        /// </summary>
        public T Get<T>(string name) where T : class
        {
            Control[] found = Form.Controls.Find(name, true);
            if (found.Length > 0)
            {
                return found[0] as T;
            }
            return typeof(CommandForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Form) as T;
        }

        public void Do(Action action)
        {
            Form.Invoke(action);
        }

        public T Read<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        public void Click(string button)
        {
            Do(() => Get<Button>(button).PerformClick());
        }

        public void SetText(string control, string text)
        {
            Do(() => Get<Control>(control).Text = text);
        }

        public string Text(string control)
        {
            return Read(() => Get<Control>(control).Text);
        }

        public void Check(string box, bool value = true)
        {
            Do(() =>
            {
                Control c = Get<Control>(box);
                if (c is RadioButton)
                {
                    ((RadioButton)c).Checked = value;
                }
                else
                {
                    ((CheckBox)c).Checked = value;
                }
            });
        }

        public bool IsChecked(string box)
        {
            return Read(() =>
            {
                Control c = Get<Control>(box);
                return c is RadioButton ? ((RadioButton)c).Checked : ((CheckBox)c).Checked;
            });
        }

        public string[] Log()
        {
            return Read(() => Get<ListBox>("commandListBox").Items.Cast<object>().Select(o => o.ToString()).ToArray());
        }

        public bool LogHas(string text)
        {
            return Log().Any(line => line.Contains(text));
        }

        /// <summary>
        /// The rows of the tag list, each as its cells: id, EPC, ant, PC, TID, count, RSSI.
        /// </summary>
        public string[][] Tags()
        {
            return Read(() => Get<ListView>("listView_tag").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray());
        }

        public static void WaitFor(Func<bool> condition, string what, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    Assert.Fail("timed out waiting for " + what);
                }
                Thread.Sleep(50);
            }
        }

        public void WaitLog(string text, int milliseconds = 5000)
        {
            WaitFor(() => LogHas(text), "log line " + text, milliseconds);
        }

        /// <summary>
        /// Connects over TCP to the stand-in, as a user does, and waits for the version label.
        /// </summary>
        public void Connect()
        {
            SetText("comboBoxIP", "127.0.0.1");
            SetText("textBox_port", Port.ToString());
            Click("connectBtn");
            WaitLog("Connect reader successfully");
            WaitFor(() => Text("label_FWversion") == "UHF StandIn FW V1.0.0", "the firmware version");
            WaitLog("GET RF channel:");
        }

        /// <summary>
        /// Widens the window and shows a detail tab, as a user does to reach its controls.
        /// </summary>
        public void ShowTab(string tab)
        {
            if (Text("btnControlPanel") == "->")
            {
                Click("btnControlPanel");
            }
            Do(() => Get<TabControl>("tabControlDetails").SelectedTab = Get<TabPage>(tab));
        }

        public void Dispose()
        {
            Do(() => Form.Close());
            if (Reader != null)
            {
                Reader.Stop();
            }
        }
    }
}

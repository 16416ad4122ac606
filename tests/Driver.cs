using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XenAdmin.Tests
{
    /// <summary>
    /// Runs the program's own Main on a UI thread of this process, against the state shipped
    /// beside the exe or a file of tests/data, and runs checks on that thread.
    /// </summary>
    public sealed class Driver : IDisposable
    {
        private readonly Thread thread;

        public Driver(string password = "standin", string state = null)
        {
            XenAPI.StandInServer.Load(state == null ? ShippedState : Data(state));
            Program.Connections.Clear();
            Program.History.Clear();
            Program.RunInAutomatedTestMode = false;
            Program.ForcedExiting = false;
            Program.MainWindow = null;
            thread = new Thread(() => Program.Main(new[] { "host=localhost", "username=root", "password=" + password }));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Wait(() => Program.MainWindow != null && Program.MainWindow.IsHandleCreated, false);
            if (password == "standin")
                Wait(() => Program.Connections.Count > 0);
        }

        public static readonly string ShippedState = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "state.xml");

        public static string Data(string name)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(Driver).Assembly.Location), "data", name);
        }

        public MainWindow Window
        {
            get { return Program.MainWindow; }
        }

        /// <summary>
        /// Points the runtests globals at this window, with the given parameters.
        /// </summary>
        public void UseInAutomatedTests(System.Collections.Generic.Dictionary<string, string> parameters)
        {
            AutomatedTests.MainWindow = Window;
            AutomatedTests.Tree = Window.treeView;
            AutomatedTests.Tabs = Window.TheTabControl;
            AutomatedTests.log = log4net.LogManager.GetLogger(typeof(Driver));
            AutomatedTests.TestParameters = parameters;
        }

        /// <summary>
        /// The tooltip that a ToolTipContainer shows.
        /// </summary>
        public string ToolTip(XenAdmin.Controls.ToolTipContainer container)
        {
            return Ui(() => ((ToolTip)AutomatedTests.GetField(container, "toolTip")).GetToolTip(container));
        }

        public T Ui<T>(Func<T> f)
        {
            return (T)Window.Invoke(f);
        }

        public void Ui(System.Action a)
        {
            Window.Invoke(a);
        }

        /// <summary>
        /// Waits until the condition, checked on the UI thread unless onUi is false, holds.
        /// </summary>
        public void Wait(Func<bool> condition, bool onUi = true)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!(onUi ? Ui(condition) : condition()))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("Condition not met in time");
                Thread.Sleep(100);
            }
        }

        public T WaitForForm<T>() where T : Form
        {
            T form = null;
            Wait(() => (form = AutomatedTests.FindForm<T>()) != null);
            return form;
        }

        /// <summary>
        /// The message box that is open, closed once its text has been read.
        /// </summary>
        public string CloseMessageBox()
        {
            return AnswerMessageBox(DialogResult.None);
        }

        /// <summary>
        /// Clicks the message box's button with the given result (None closes it) and returns its
        /// text.
        /// </summary>
        public string AnswerMessageBox(DialogResult answer)
        {
            Form box = null;
            Wait(() =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name.Contains("MessageBox"))
                        box = f;
                return box != null;
            });
            // Mono's message box draws its text itself, from this field.
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            Ui(() =>
            {
                foreach (Control c in box.Controls)
                {
                    Button button = c as Button;
                    if (answer != DialogResult.None && button != null && button.Text.Replace("&", "") == answer.ToString())
                    {
                        button.PerformClick();
                        return;
                    }
                }
                box.Close();
            });
            return text;
        }

        public void Dispose()
        {
            if (Window != null && Window.IsHandleCreated)
            {
                Ui(() =>
                {
                    foreach (Form f in new System.Collections.Generic.List<Form>(Application.OpenForms.Cast<Form>()))
                        if (f != Window)
                            f.Close();
                    Window.Close();
                });
            }
            thread.Join(10000);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using XenAdmin.Network;

namespace XenAdmin
{
    static class Program
    {
        public static MainWindow MainWindow;
        public static readonly List<XenConnection> Connections = new List<XenConnection>();
        public static readonly List<Actions.Action> History = new List<Actions.Action>();
        public static bool RunInAutomatedTestMode = false;
        public static volatile bool ForcedExiting = false;

        /// <summary>
        /// Arguments are key=value pairs (host, username, password); a first word "runtests" runs
        /// the automated tests with them.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in AutomatedTests.Tokenize(string.Join(" ", args)))
                parameters[pair.Key] = pair.Value;

            if (args.Length > 0 && args[0] == "runtests")
            {
                RunInAutomatedTestMode = true;
                AutomatedTests.TestParameters = parameters;
            }

            MainWindow = new MainWindow(parameters);
            Application.Run(MainWindow);
            ForcedExiting = true;
        }

        /// <summary>
        /// Runs the method on the control's thread, or directly when no invoke is needed or there is
        /// no window.
        /// </summary>
        public static void Invoke(Control control, MethodInvoker method)
        {
            if (control == null || !control.IsHandleCreated || !control.InvokeRequired)
                method();
            else
                control.Invoke(method);
        }

        public static void AssertOnEventThread()
        {
            Debug.Assert(MainWindow == null || !MainWindow.InvokeRequired, "Not on the event thread");
        }
    }
}

/*
 * Loads a run of UI tests described by text files, runs them one after another on a background
 * thread, and writes the results to an XML file. ConfigureTestSuite must run first. It finds every
 * concrete Test subclass by reflection, reads the global options, and builds the Tests list.
 * Testrun files can include other testrun files, and command-line style key=value pairs pass
 * values down through $-references. StartDebugTests then runs the list and rewrites the results
 * file after each test. The remaining static helpers give tests reflection access, tree, menu and
 * tab navigation, and optional screen captures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using XenAdmin.Tests;
using System.Threading;
using System.IO;
using XenAdmin;
using System.Xml;

namespace XenAdmin
{
    /// <summary>
    /// All state is static, so the class holds one test run per process, shared between the UI
    /// thread that configures it and the thread that runs the tests.
    /// </summary>
    class AutomatedTests
    {
        /// <summary>
        /// Shown in a message box when display_usage=true; values in angle brackets are the
        /// defaults used by BoolParam and IntParam.
        /// </summary>
        public const string USAGE = @"XenCenter Automated Tests

Basic usage of automated tests:
    XenCenter runtests [key=value]...

Test Options:
    display_usage           [true|<false>]  Generate this info dump
    testrun                 filename        Test run file to load.  Optional.
                                            Will default to 'default.testrun'
    burnin                                  Runs all tests 'tagged' with IBurninTest,
                                            in no particular order

Global Parameters (Optional):
    generate_screencaps     [true|<false>]  Grab screen captures of various windows, 
                                            panels and wizards while running the tests.
                                            Intended to help documentation by automating 
                                            screen captures
    pngs                    [true|<false>]  Screen grabs are PNGs, not JPEGs.
    exit_application        [<true>|false]  Flag to indicate whether the application should
                                            exit after completing test run. Setting this to 
                                            false will cause the application to remain up at 
                                            the end of the test run
    disable_help_tests      [true|<false>]  Do not test context-sensitive help in wizards and panels
    timer_interval          500             Pause between consequtive tests of steps within tests
    log_directory                           Log directory to save images etc in.  Defaults to
                                            TestResources direcotry.

Typical Parameters:
    host                    Host address or IP to which the client should connect to perform tests
    username                Username needed to connect to 'host' above
    password                Password needed to connect to 'host' above
";
        /// <summary>
        /// Lets the reflection helpers reach non-public instance members, such as protected click
        /// handlers, as well as public ones.
        /// </summary>
        static readonly System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.FlattenHierarchy;

        internal static string logMessage = "";
        public const string test_vm_name = "AutoTestVM";
        public const string test_export_filename = @"C:\TEMP\TestExport.xva";
        public const string test_disk_name = "AutoTestDisk";
        public const string test_sr_name = "AutoTestSR";
        public const string test_pool_name = "AutoTestPool";
        public const string test_network_name = "AutoTestNetwork";
        public const string test_template_name = "Windows Vista";

        /// <summary>
        /// Read in ConfigureTestSuite; when true, RunTests closes the application on the UI thread
        /// after the run ends.
        /// </summary>
        private static bool ExitApplication = true;
        public static log4net.ILog log = null;
        /// <summary>
        /// Numbers the default screen capture file names; it advances only after a successful save,
        /// so a failed save's name is used again.
        /// </summary>
        private static int ImageCounter = 0;

        /// <summary>
        /// Test class simple name mapped to its Type; testrun lines name tests by this key, so two
        /// Test subclasses with the same simple name make RegisterTests throw.
        /// </summary>
        private static readonly Dictionary<string, Type> TestProviders = new Dictionary<string, Type>();
        private static readonly List<Test> Tests = new List<Test>();
        /// <summary>
        /// Filled in order as tests finish and rewritten in full to RESULTSFILE each time, so the
        /// file always holds every result so far.
        /// </summary>
        private static readonly List<TestResult> TestResults = new List<TestResult>();

        /// <summary>
        /// Parsed key=value pairs; this is also the root environment that $-references in the
        /// top-level testrun file resolve against.
        /// </summary>
        public static Dictionary<string, string> TestParameters = new Dictionary<string, string>();

        private const string RESULTSFILE = "UITestResults.xml";
        private const string DEFAULT_TESTRUN = "default.testrun";
        private static bool GenerateScreenCaps = false;
        private static bool PNGs = false;
        private static string LogDirectory = null;
        internal static bool DisableHelpTests = false;

        public static int TimerTickInterval = 500;

        /// <summary>
        /// Filled with the assembly version, OS version and start time by MakeXMLHeader; written as
        /// the testrun element of every results file.
        /// </summary>
        private const string TESTRUN = "Test Run Info - (Build: {0}) Run on: {1} at: {2}";
        private static string testrunText;

        #region Global Access

        private static Regex filenameRegex = new Regex(@"@?([\w\.]+)(\s(.*))?");

        internal static MainWindow MainWindow;
        internal static XenAdmin.Controls.VirtualTreeView Tree;
        internal static TabControl Tabs;
        #endregion

        /// <summary>
        /// Must run on the UI thread before StartDebugTests, since it reads controls from
        /// Program.MainWindow and fills the Tests list that RunTests walks.
        /// </summary>
        public static void ConfigureTestSuite()
        {
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo("XenAdmin.exe.config"));
            log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("AutomatedTests: entered ConfigureTestSuite() at " + DateTime.Now);

            // These options come from whatever TestParameters holds at this point; if a key is
            // missing or unparsable, the default given here is used.
            ExitApplication = BoolParam("exit_application", true);
            DisableHelpTests = BoolParam("disable_help_tests", false);
            TimerTickInterval = IntParam("timer_interval", 500);
            GenerateScreenCaps = BoolParam("generate_screencaps", false);
            PNGs = BoolParam("pngs", false);
            LogDirectory = GetParameterValue("log_directory", GetTestResource(string.Empty));

            MainWindow = Program.MainWindow;
            Tree = MainWindow.treeView;
            Tabs = MainWindow.TheTabControl;

            // Test types must be registered before any testrun file is read, because LoadTests
            // resolves each test name through TestProviders.
            RegisterTests();

            if (BoolParam("display_usage", false))
            {
                DisplayUsageInformation();
                // The process exits here, before the results file is deleted or any test is
                // loaded.
                Environment.Exit(0);
            }

            // Deleted so an old results file can't be mistaken for this run; File.Delete does not
            // throw when the file is absent.
            File.Delete(RESULTSFILE);

            testrunText = MakeXMLHeader();

            try
            {
                // Starting from an empty environment means a $-reference on the command line can't
                // resolve, so it throws unless its key starts with '*'.
                TestParameters = ParseCommandLine(Environment.CommandLine, new Dictionary<string, string>());
                            
                if (TestParameters.ContainsKey("burnin"))
                {
                    Tests.AddRange(LoadBurninTests());
                }
                else  
                {
                    // LoadTests yields lazily, so file errors and unknown test names surface here
                    // during AddRange and are caught below as a single LoadTestRun failure.
                    Tests.AddRange(LoadTests(GetTestRun(), "", TestParameters));
                }
            }
            catch (Exception e)
            {
                log.Debug(e, e); 
                // A loading failure is recorded as a failed result, so it shows up in the XML even
                // if no test runs.
                TestResults.Add(new TestResult("LoadTestRun", e));
                MessageBox.Show(Program.MainWindow, e.Message, "Error running automated tests", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Scans only the executing assembly. Abstract bases are skipped because InstantiateTest
        /// needs a type it can construct.
        /// </summary>
        private static void RegisterTests()
        {
            foreach (Type type in System.Reflection.Assembly.GetExecutingAssembly().GetTypes())
            {
                if (type.IsSubclassOf(typeof(Test)) && !type.IsAbstract)
                    TestProviders.Add(type.Name, type);
            }
        }
        
        private static string GetTestRun()
        {
            // Uses the testrun parameter if given, otherwise default.testrun under the test
            // resource directory; WriteResultToFile also uses it as the group name.
            return GetParameterValue("testrun", GetTestResource(DEFAULT_TESTRUN));
        }

        /// <summary>
        /// Picks each registered type that implements an interface named IBurnin, in the
        /// dictionary's enumeration order. Each instance gets only NamePrefix=burnin, so a burnin
        /// test with a required parameter throws.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Test> LoadBurninTests()
        {
            foreach (Type type in TestProviders.Values)
            {
                if (type.GetInterface("IBurnin") != null)
                {
                    Dictionary<string, string> environment = new Dictionary<string, string>();
                    environment["NamePrefix"] = "burnin";
                    yield return InstantiateTest(type, environment);
                }
            }
        }

        /// <summary>
        /// Tries the name as given, relative to the working directory, and on any failure falls
        /// back to the same name under the test resource directory; if that also fails, the second
        /// exception reaches the caller.
        /// </summary>
        private static StreamReader OpenFile(string filename)
        {
            try
            {
                return new StreamReader(filename);
            }
            catch
            {
                return new StreamReader(GetTestResource(filename));
            }        
        }

        /// <summary>
        /// Yields tests in file order, recursing into '@' include lines. Blank lines and lines
        /// starting with '#' are skipped. The environment holds the values the including line
        /// passed down, and $-references in this file resolve only against it.
        /// </summary>
        private static IEnumerable<Test> LoadTests(string filename, string testNamePrefix, Dictionary<string, string> environment)
        {
            using (StreamReader lines = OpenFile(filename))
            {
                string line;
                while ((line = lines.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(line.Trim()) || line.StartsWith("#"))
                        continue;

                    if (line.StartsWith("@"))
                    {
                        Match match = filenameRegex.Match(line);
                        string filenameNew = match.Groups[1].Value.Trim();

                        // "@burnin" is a keyword rather than a file name: it splices in every
                        // burnin test at this point.
                        if (filenameNew == "burnin")
                        {
                            foreach (Test test in LoadBurninTests())
                                yield return test;

                            continue;
                        }

                        // With nothing after the file name, group 3 is empty and this becomes an
                        // empty environment. An included file sees only the values its include
                        // line passes on explicitly, such as host=$host.
                        Dictionary<string, string> environmentNew = match.Groups.Count < 3 ? null :
                            ParseCommandLine(match.Groups[3].Value, environment);

                        string testName;
                        // For example, "@smoke.testrun" with no Name gives the name "smoke", and
                        // inside a parent named "full" it becomes "full-smoke".
                        if (!environmentNew.TryGetValue("Name", out testName))
                        {
                            testName = filenameNew;
                            if (testName.EndsWith(".testrun"))
                                testName = testName.Remove(testName.Length - 8);
                        }

                        if (testNamePrefix != null && testNamePrefix != "")
                            testName = testNamePrefix + "-" + testName;

                        // The combined name becomes the prefix for everything the included file
                        // loads, so nested names join with '-'.
                        foreach (Test test in LoadTests(filenameNew, testName, environmentNew))
                            yield return test;

                        continue;
                    }

                    Match parms = filenameRegex.Match(line);
                    string testType = parms.Groups[1].Value.Trim();

                    Dictionary<string, string> environmentTest = parms.Groups.Count < 3 ? null :
                        ParseCommandLine(parms.Groups[3].Value, environment);

                    // Every test line gets its parent file's prefix, which can be empty for the
                    // top-level file; a NamePrefix given on the line itself is overwritten.
                    environmentTest["NamePrefix"] = testNamePrefix;

                    Type type;
                    if (!TestProviders.TryGetValue(testType, out type))
                        throw new Exception(string.Format("Cannot find test '{0}'!", line));

                    yield return InstantiateTest(type, environmentTest);
                }
            }
        }

        /// <summary>
        /// Builds a test with its parameterless constructor, then sets each public property marked
        /// with TestAttribute from the environment entry of the same name. Values are strings, so
        /// marked properties must accept a string. A missing Required value throws; a missing
        /// optional one leaves the property as the constructor set it.
        /// </summary>
        private static Test InstantiateTest(Type type, Dictionary<string, string> environment)
        {
            ConstructorInfo constructor = type.GetConstructor(new Type[0]);
            if (constructor == null)
                throw new Exception(string.Format("Cannot find default constructor for test '{0}'!", type.Name));

            Test test = constructor.Invoke(new object[0]) as Test;
            if (test == null)
                throw new Exception(string.Format("Test '{0}' is not a Test!", type.Name));

            foreach (PropertyInfo p in type.GetProperties())
            {
                object[] attributes = p.GetCustomAttributes(typeof(TestAttribute), false);
                if (attributes.Length == 0)
                    continue;

                // Only the first TestAttribute on a property is taken into account.
                TestAttribute attribute = attributes[0] as TestAttribute;
                if (attribute == null)
                    continue;

                string value;
                if (environment == null || !environment.TryGetValue(p.Name, out value))
                {
                    if (attribute.Required)
                        throw new Exception(string.Format(
                            "Test '{0}' requires parameter '{1}'", type.Name, p.Name));

                    continue;
                }

                p.SetValue(test, value, null);
            }

            return test;
        }

        private static string MakeXMLHeader()
        {
            System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
            return string.Format(TESTRUN, a.GetName().Version, Environment.OSVersion, DateTime.Now);
        }

        private static Thread TestThread = null;
        /// <summary>
        /// The tests run on their own named thread, so the UI thread stays free to process the
        /// events the tests trigger.
        /// </summary>
        public static void StartDebugTests()
        {
            TestThread = new Thread(RunTests);
            TestThread.Name = "Automated Tests Thread";
            TestThread.Start();
        }

        /// <summary>
        /// Each test is separated by a pause of TimerTickInterval milliseconds. A thrown exception
        /// marks only that test as failed, and the run goes on to the next test.
        /// </summary>
        private static void RunTests()
        {
            log.InfoFormat("Test run started on {0}", DateTime.Now);
            
            foreach (Test test in Tests)
            {
                Thread.Sleep(TimerTickInterval);

                string name = test.Name;
                log.InfoFormat("Running test '{0}' at {1}", name, DateTime.Now);

                try
                {
                    test.Run();
                    TestResults.Add(new TestResult(name));
                }
                catch (Exception e)
                {
                    log.Debug(e, e); 
                    TestResults.Add(new TestResult(name, e));
                }

                log.InfoFormat("Test '{0}' finished at {1}", name, DateTime.Now);
                // Null marks a run still in progress, so the status element shows the thread state
                // instead of a completion time.
                WriteResultToFile(null);
            }

            WriteResultToFile(DateTime.Now);
            log.InfoFormat("Completed test run on {0}", DateTime.Now);

            if (ExitApplication)
                Program.Invoke(Program.MainWindow, new MethodInvoker(Application.Exit));
        }

        /// <summary>
        /// Rebuilds the whole document from TestResults and overwrites RESULTSFILE in the working
        /// directory. With a null end, it reads TestThread's state, so that path needs
        /// StartDebugTests to have run.
        /// </summary>
        private static void WriteResultToFile(Nullable<DateTime> end)
        {
            XmlDocument doc = new XmlDocument();

            XmlElement root = doc.CreateElement("results");
            doc.AppendChild(root);

            XmlElement runInfo = doc.CreateElement("testrun");
            runInfo.AppendChild(doc.CreateTextNode(testrunText));
            root.AppendChild(runInfo);

            XmlElement status = doc.CreateElement("status");
            status.AppendChild(doc.CreateTextNode(end.HasValue ? 
                string.Format("Tests completed on {0}", end) : TestThread.ThreadState.ToString()));
            root.AppendChild(status);

            XmlElement group = doc.CreateElement("group");
            root.AppendChild(group);

            XmlElement name = doc.CreateElement("name");
            name.AppendChild(doc.CreateTextNode(GetTestRun()));
            group.AppendChild(name);

            foreach (TestResult result in TestResults)
            {
                XmlElement test = doc.CreateElement("test");

                XmlElement testName = doc.CreateElement("name");
                testName.AppendChild(doc.CreateTextNode(result.TestName));
                test.AppendChild(testName);

                XmlElement testResult = doc.CreateElement("state");
                testResult.AppendChild(doc.CreateTextNode(result.Result ? "Pass" : "Fail"));
                test.AppendChild(testResult);
                AddException(result.Log, doc, test);

                group.AppendChild(test);
            }

            doc.Save(RESULTSFILE);
        }

        /// <summary>
        /// Adds a log and stacktrace element for each exception. A MultipleException is expanded
        /// into its members, and the inner exception chain follows each one, so every nested
        /// failure gets its own pair of elements.
        /// </summary>
        private static void AddException(Exception exception, XmlDocument doc, XmlElement test)
        {
            if (exception == null)
                return;

            MultipleException me = exception as MultipleException;
            if (me != null)
            {
                foreach (Exception e in me.exceptions)
                    AddException(e, doc, test);
                return;
            }

            XmlElement message = doc.CreateElement("log");
            message.AppendChild(doc.CreateTextNode(exception.Message));
            test.AppendChild(message);

            XmlElement stackTrace = doc.CreateElement("stacktrace");
            stackTrace.AppendChild(doc.CreateTextNode(exception.StackTrace));
            test.AppendChild(stackTrace);

            AddException(exception.InnerException, doc, test);
        }

        /// <summary>
        /// Turns key=value text into a dictionary. A value starting with '$' is replaced by the
        /// environment entry named after the '$'. If that entry is missing, a key starting with '*'
        /// is dropped and any other key throws. For example, with environment {host: srv1},
        /// "h=$host *p=$pw" gives {h: srv1}. A repeated key makes Add throw.
        /// </summary>
        private static Dictionary<string, string> ParseCommandLine(string commandLine, Dictionary<string, string> environment)
        {
            Dictionary<string, string> parms = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in Tokenize(commandLine))
            {
                string key = pair.Key;
                string value = pair.Value;

                if (value.StartsWith("$"))
                {
                    if (environment == null || !environment.TryGetValue(value.TrimStart('$'), out value))
                    {
                        if (key.StartsWith("*"))
                            continue;

                        throw new Exception(string.Format("Cannot resolve '{0}' in environment", key));
                    }

                    // The '*' is stripped only when a $-reference resolved; a '*' key with a
                    // literal value keeps its '*'.
                    key = key.TrimStart('*');
                }

                parms.Add(key, value);
            }

            return parms;
        }

        /// <summary>
        /// Splits text into key=value pairs, where double quotes let a value hold spaces and =, and
        /// \" stands for a quote inside them. A trailing space is added so the last pair is
        /// flushed. Tokens with no '=', such as a program path or a bare word, yield nothing. For
        /// example, a=1 b="x y" gives (a,1) and (b,x y).
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> Tokenize(string str)
        {
            str = str.Trim() + " ";
            bool quoted = false;
            int index = 0;
            string key = null;
            string value = null;

            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                switch (c)
                {
                    case '"':
                        if (!quoted)
                        {
                            quoted = true;
                            index = i;
                            break;
                        }

                        // A quote preceded by a backslash is kept as part of the quoted value
                        // rather than ending it.
                        if (str[i - 1] == '\\')
                            break;

                        quoted = false;
                        // The value is taken between the quotes, so a later '=' or space uses this
                        // value instead of a substring.
                        value = str.Substring(index + 1, i - index - 1).Replace("\\\"", "\"");
                        break;

                    case '=':
                        if (quoted)
                            break;

                        // Before the first space, index is 0 and points at the first character;
                        // after a space, index points past it. In both cases the key starts at
                        // index.
                        key = value != null ? value : str.Substring(index, i - index);
                        value = null;
                        index = i;
                        break;

                    case ' ':
                        // A space inside quotes is part of the value. When i equals index the
                        // space directly follows another separator, so there is no token to emit
                        // and the next key starts after it.
                        if (quoted)
                            break;
                        if (i == index)
                        {
                            index = i + 1;
                            break;
                        }

                        // After an '=', index points at that '=', hence the +1. For a=1, the '='
                        // is at 1 and the space at 3, giving the substring "1".
                        string token = value != null ? value : str.Substring(index + 1, i - index - 1);
                        value = null;

                        if (key != null)
                            yield return new KeyValuePair<string, string>(key, token);

                        key = null;
                        index = i + 1;
                        break;
                }
            }
        }

        #region Test runner commands, (parse command line etc)...

        private static void DisplayUsageInformation()
        {
            MessageBox.Show(USAGE, "Automated Tests Usage", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns Default when the key is absent or its value is not a valid integer.
        /// </summary>
        private static int IntParam(string key, int Default)
        {
            string value;
            int intValue;

            if (TestParameters.TryGetValue(key, out value) && int.TryParse(value, out intValue))
                return intValue;

            return Default;
        }

        private static bool BoolParam(string key, bool Default)
        {
            string value;
            bool boolValue;

            // bool.TryParse accepts only true or false, ignoring case; any other text falls back
            // to Default.
            if (TestParameters.TryGetValue(key, out value) && bool.TryParse(value, out boolValue))
                return boolValue;

            return Default;
        }
        #endregion


        #region Generic Utility functions 

        /// <summary>
        /// Throws if the field is not found, since GetField then returns null and GetValue is
        /// called on it.
        /// </summary>
        public static object GetField(object o, string name)
        {
            return o.GetType().GetField(name, Flags).GetValue(o);
        }

        public static void SetProp(object o, string name, object value)
        {
            o.GetType().GetProperty(name, Flags).SetValue(o, value, null);
        }

        /// <summary>
        /// Calls a handler found by name with two null arguments, matching the (sender, EventArgs)
        /// shape of an event handler. A missing method fails the test through FailFormat, which
        /// throws.
        /// </summary>
        public static void DoClick(object o, string name)
        {
            System.Reflection.MethodInfo method = o.GetType().GetMethod(name, Flags);
            if (method == null)
            {
                FailFormat("Method {0} does not exist on {1}; test framework failure.", name, o.GetType());
                return;
            }
            method.Invoke(o, new object[2]);
        }

        private static object InvokeMethod(object target, string methodName, params object[] parms)
        {
            Type type = target.GetType();
            // Looks up public methods only, unlike the Flags-based helpers above.
            System.Reflection.MethodInfo methodInfo = type.GetMethod(methodName);
            if (methodInfo != null)
            {
                return methodInfo.Invoke(target, parms);
            }
            else
            {
                throw new System.MissingMethodException(target.GetType().Name, methodName);
            }
        }

        /// <summary>
        /// Binds the named method as an EventHandler on the form and runs it through form.Invoke,
        /// so it executes on the form's UI thread.
        /// </summary>
        private static void InvokeMethod(Form form, string methodName, params object[] parms)
        {
            EventHandler callback = Delegate.CreateDelegate(typeof(EventHandler), form, methodName) as EventHandler;
            if (callback != null)
            {
                form.Invoke(callback, parms);
            }
        }

        #region Methods relating to the tree view
        public static XenAdmin.Controls.VirtualTreeNode findNodeWithName(string name)
        {
            if(Tree == null)
                return null;
            return findNodeWithName(name, Tree.TopNode);
        }

        /// <summary>
        /// Depth-first search in child order that returns the first node whose Text matches
        /// exactly. It checks only the children of subtree, never subtree itself, so the
        /// one-argument overload does not test TopNode itself.
        /// </summary>
        public static XenAdmin.Controls.VirtualTreeNode findNodeWithName(string name, XenAdmin.Controls.VirtualTreeNode subtree)
        {
            if (subtree == null)
            {
                return null;
            }
            XenAdmin.Controls.VirtualTreeNode result = null;
            foreach (XenAdmin.Controls.VirtualTreeNode n in subtree.Nodes)
            {
                if (n.Text.Equals(name))
                {
                    result = n;
                    break;
                }

                if (n.Nodes.Count > 0)
                {
                    result = findNodeWithName(name, n);
                    if(result != null)
                        break;
                }
            }
            return result;
        }
        #endregion

        #region Methods relating to the Menu

        /// <summary>
        /// Searches only the menu's top-level items and returns the first whose Text matches
        /// exactly; submenus are not entered.
        /// </summary>
        public static ToolStripItem FindMenuItemByString(ContextMenuStrip sourceMenu, string target)
        {
            if (sourceMenu == null)
            {
                log.Debug("AutomatedTests: SourceMenu is null");
                return null;
            }

            ToolStripItem result = null;

            if (sourceMenu.Items.Count == 0)
            {
                log.Debug("AutomatedTests: SourceMenu " + sourceMenu.Text + " is a leaf");
                if (sourceMenu.ToString().Equals(target))
                {
                    result = sourceMenu.Items[0];
                }
            }

            for (int j = 0; j < (sourceMenu.Items.Count); j++)
            {
                log.Debug("AutomatedTests: -----------Looking in menu [" + sourceMenu.Name
                                + "] at node [tag:" + sourceMenu.Items[j].Tag
                                + ",name:" + sourceMenu.Items[j].Name
                                + ",text:" + sourceMenu.Items[j].Text
                                + "] for [" + target + "]");
                if (sourceMenu.Items[j].Text.Equals(target))
                {
                    log.Debug("AutomatedTests: -----------Found node [" + sourceMenu.Items[j].Text + "] for [" + target + "]");
                    result = sourceMenu.Items[j];
                    break;
                }
            }

            return result;
        }
        #endregion

        #region Methods relating to graphics caps, used for documentation generation
        // ------------------------------------------------------------------------------
        // +++ The following capture function were added to generate screen caps for
        // +++ the XenCenter help guide documentation, they are not neccessary for any actual
        // +++ tests and can be removed at any point as long that the calls to them are removed
        // +++ as well.
        // ------------------------------------------------------------------------------
        public static void capture(Control window)
        {
            capture(window, string.Format("UITest_ScreenCap_{0}", ImageCounter));
        }

        /// <summary>
        /// Does nothing unless generate_screencaps is on. It saves a PNG or JPEG into LogDirectory,
        /// with a margin around the window so that borders and the title bar are included.
        /// </summary>
        public static void capture(Control window, string fileNamePrefix)
        {
            if (!GenerateScreenCaps || window == null)
                return;

            // Define full path for image.
            string path = Path.Combine(LogDirectory, string.Format("{0}.{1}", fileNamePrefix, PNGs ? "png" : "jpg"));

            Rectangle rect = window.Bounds;
            // Widens the window bounds by 5 pixels on each side, 25 above and 5 below. Bounds of
            // (100,200,400,300) become (95,175,410,330).
            Rectangle rectCapture = new Rectangle(rect.X - 5, window.Bounds.Y - 25, window.Bounds.Width + 10, window.Bounds.Height + 30);


            using (Bitmap bitmap = capture(window, rectCapture))
            {
                try
                {
                    bitmap.Save(path, PNGs ? System.Drawing.Imaging.ImageFormat.Png :
                        System.Drawing.Imaging.ImageFormat.Jpeg);
                    ImageCounter++;
                }
                catch (ArgumentException e)
                {
                    log.Error("AutomatedTests: Error writing screencap to file", e);
                }                
            }
        }

        /// <summary>
        /// Copies the screen pixels inside rc, which are taken as screen coordinates, into a new
        /// bitmap with the control's graphics resolution; the caller owns the bitmap and disposes
        /// it.
        /// </summary>
        private static Bitmap capture(Control window, Rectangle rc)
        {
            using (System.Drawing.Graphics control = window.CreateGraphics())
            {
                // Create a bitmap and copy the screen contents to it.
                Bitmap bmp;
                bmp = new Bitmap(rc.Width, rc.Height, control);
                using (System.Drawing.Graphics m = System.Drawing.Graphics.FromImage(bmp))
                {
                    m.CopyFromScreen(rc.X, rc.Y, 0, 0, rc.Size, System.Drawing.CopyPixelOperation.SourceCopy);                    
                }

                return bmp;
            }
        }
        #endregion
        // ------------------------------------------------------------------------------
        // +++ End of section for screen cap genration
        // ------------------------------------------------------------------------------

        public static string GetParameterValue(string paramName, string defaultValue)
        {
            // Reads from TestParameters as it is at call time, so results differ before and after
            // ConfigureTestSuite parses the command line.
            if (TestParameters.ContainsKey(paramName) == true)
            {
                return TestParameters[paramName];
            }
            return defaultValue;
        }

        /// <summary>
        /// Parses and prints exceptions that are thrown during the Automated tests
        /// </summary>
        /// <param name="ex">Exception thrown within the test code</param>
        public static void PrintError(System.Exception ex)
        {
            log.Error(string.Format( "AutomatedTest exception: {0}\n{1}", ex.Message, ex.StackTrace));

            // Reported as true when no connection is selected, so true alone does not show that a
            // server was reachable.
            bool isConn = MainWindow.SelectedXenConnection == null ? true : MainWindow.SelectedXenConnection.IsConnected;
            log.Error("AutomatedTest connection status is: " + isConn);

            if (ex.InnerException != null) 
            { 
                log.Error("\t**** AutomatedTest innerexception start ****");
                log.Error("\tINNEREXCEPTION MESSAGE: " + ex.InnerException.Message);
                log.Error("\tINNEREXCEPTION SOURCE: " + ex.InnerException.Source);
                log.Error("\tINNEREXCEPTION STACK: " + ex.InnerException.StackTrace);
                log.Error("\tINNEREXCEPTION TARGETSITE: " + ex.InnerException.TargetSite);
                log.Error("\t****  AutomatedTest innerexception end  ****");
            }         
        }

        /// <summary>
        /// Logs the formatted message at info level, then throws it through Fail, so code after a
        /// call never runs.
        /// </summary>
        public static void FailFormat(string fmt, params object[] args)
        {
            log.InfoFormat(fmt, args);
            Fail(string.Format(fmt, args));
        }

        /// <summary>
        /// Test failure is signalled by throwing; RunTests catches the exception and records the
        /// test as failed.
        /// </summary>
        public static void Fail(string message)
        {
            throw new Exception(message);
        }

        public static string GetTestResource(string name)
        {
            // Every test resource, the default testrun and the default log directory sit under
            // this fixed root.
            return Path.Combine(@"C:\XenCenterTestResources", name);
        }

        #endregion

        #region Common Test Code

        /// <summary>
        /// Returns the first open form of type T in Application.OpenForms order, or null if none is
        /// open.
        /// </summary>
        internal static T FindForm<T>() where T : class
        {
            foreach (Form f in Application.OpenForms)
                if (f is T)
                    return f as T;

            return null;
        }

        /// <summary>
        /// Tabs are compared by Text rather than by reference. After selecting, the tab is checked
        /// again and the test fails if the switch did not take effect.
        /// </summary>
        internal static void SwitchTab(TabPage tab)
        {                       
            if (Tabs.SelectedTab != null && Tabs.SelectedTab.Text == tab.Text)
                return;

            // sometimes after a dialog is dismissed the focus is left on a different tab
            // hence the use of MainWindow.TheTabControl instead of Tabs
            MainWindow.TheTabControl.SelectedTab = tab;
            MainWindow.Refresh();

            if (Tabs.SelectedTab == null || Tabs.SelectedTab.Text != tab.Text)
            {
                FailFormat("Failed to switch to {0} tab", tab.Text);
            }            
        }

        internal static void SelectXenCenterNode()
        {
            if(Tree.Nodes.Count == 0)
                Fail("No nodes in the tree!");
            // The first root node is the top of the tree, which this code uses as the XenCenter
            // node.
            SelectNode(Tree.Nodes[0]);
        }

        internal static void SelectNodeByName(string name)
        {
            XenAdmin.Controls.VirtualTreeNode node = findNodeWithName(name);
            if (node == null)
            {
                Fail("Could not find node named " + name);
            }
            SelectNode(node);
        }

        /// <summary>
        /// Refresh repaints before the check; the test fails if the tree is left with no selection.
        /// </summary>
        internal static void SelectNode(XenAdmin.Controls.VirtualTreeNode node)
        {
            Tree.SelectedNode = node;
            Tree.Refresh();

            if (Tree.SelectedNode == null)
                Fail("Failed to select node in the tree!");
        }

        /// <summary>
        /// Expects the first child of the root to be either a host, which is selected directly, or
        /// a pool, whose first child is selected as the host. Anything else fails the test.
        /// </summary>
        internal static void SelectHost()
        {
            //The Treeview Selection object
            if (Tree.Nodes[0].Nodes.Count < 1)
                Fail("Did not find the server node at the expected location in the tree!");
            XenAdmin.Controls.VirtualTreeNode foundServer = Tree.Nodes[0].Nodes[0];
            XenAdmin.Model.IXenModelObject o = MainWindow.GetXenModelObject(foundServer);
            
            if( o is XenAdmin.Model.XenModelObject<XenAPI.Host>)
            {
                SelectNode(foundServer);            
            }
            else if (o is XenAdmin.Model.XenModelObject<XenAPI.Pool>)
            {
                SelectNode(foundServer.Nodes[0]);
            }
            else
            {
                Fail("Could not find host to select");
            }
        }

        /// <summary>
        /// Raises Click by calling the component's OnClick through reflection, as a real click
        /// would, using the non-public Flags.
        /// </summary>
        internal static void DoClick(System.ComponentModel.Component c)
        {
            System.Reflection.MethodInfo method = c.GetType().GetMethod("OnClick", Flags);
            method.Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// A VM counts as ready only when it has no operation in progress and its virtualisation
        /// status is OPTIMIZED.
        /// </summary>
        internal static bool VMReady(XenAdmin.Model.XenModelObject<XenAPI.VM> vm)
        {
            if (vm.Server.current_operations.Count > 0)
            {
                // there's an operation going on
                return false;
            }
            if (vm.Server.GetVirtualisationStatus(vm.Connection) != XenAPI.VM.VirtualisationStatus.OPTIMIZED)
            {
                // not ready yet
                return false;
            }
            return true;
        }
        
        internal static XenAdmin.Actions.Action LatestAction
        {
            get
            {                    
                // The newest action is the last entry in Program.History; null when the history is
                // empty.
                if (Program.History.Count > 0)
                {
                    return Program.History[Program.History.Count - 1];
                }
                return null;
            }
        }

        #endregion
    }
}

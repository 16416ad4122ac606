/*
 * Runs the program's runtests mode, both as a separate mono process and by calling AutomatedTests'
 * private methods through reflection. The tests check the results it records, how command lines
 * are tokenized and parsed, and how nested test-run files expand. RunTests is shared with other
 * test classes: it copies the *.testrun files into a fresh folder, starts the program there and,
 * once the process exits with code 0, reads UITestResults.xml from that folder. CallPrivate
 * unwraps reflection's TargetInvocationException, so the asserts see the invoked method's own
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace XenAdmin.Tests
{
    public class RunTestsTests
    {
        /// <summary>
        /// Runs the built program with runtests in a new folder holding the test-run files of
        /// tests/data, and returns each result's name, state and log.
        /// </summary>
        public static List<string[]> RunTests(string arguments)
        {
            string folder = Path.Combine(Path.GetTempPath(), "runtests-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            // Driver.Data("x") is used only for its folder, which is where the .testrun files are
            // copied from.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Driver.Data("x")), "*.testrun"))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));

            // The assembly path is quoted so it survives spaces, and the host, user name and
            // password are appended after the caller's arguments.
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" runtests {1} host=localhost username=root password=standin",
                typeof(Program).Assembly.Location, arguments));
            start.UseShellExecute = false;
            start.WorkingDirectory = folder;
            // MONO_IOMAP=all makes Mono match file paths without regard to case and accept
            // backslashes.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // A wait of up to 120000 ms, two minutes; if it times out, the test fails.
                Assert.True(process.WaitForExit(120000), "The program did not exit after its tests");
                Assert.Equal(0, process.ExitCode);
            }
            // Each test element gives its name, state and log; the explicit string cast turns a
            // missing element into null.
            return XDocument.Load(Path.Combine(folder, "UITestResults.xml")).Descendants("test")
                .Select(t => new[] { (string)t.Element("name"), (string)t.Element("state"), (string)t.Element("log") }).ToList();
        }

        [Fact]
        public void RunTestsRunsTheFileWritesResultsAndExits()
        {
            // first.testrun yields two results, the second prefixed "nested-", and both pass; with
            // a template that does not exist, every result fails with the provider's message.
            List<string[]> results = RunTests("testrun=first.testrun display_usage=false");
            Assert.Equal(new[] { "SelectTemplateNode", "nested-SelectTemplateNode" }, results.Select(r => r[0]));
            Assert.All(results, r => Assert.Equal("Pass", r[1]));

            results = RunTests("testrun=first.testrun template=NoSuchTemplate");
            Assert.All(results, r => Assert.Equal("Fail", r[1]));
            Assert.All(results, r => Assert.Equal("VMOpsTestProvider: Could not find test Template", r[2]));
        }

        [Fact]
        public void TokenizeSplitsKeyValuePairsAndKeepsQuotedSpaces()
        {
            // The doubled space is skipped and the first token, the program name, gives no pair;
            // quoted values keep their spaces, backslash-quote gives a literal quote, and "d="
            // gives an empty value.
            List<KeyValuePair<string, string>> pairs = AutomatedTests.Tokenize("XenAdmin.exe  a=1 b=\"x y\" c=\"say \\\"hi\\\"\" d=").ToList();
            Assert.Equal(new[] { "a", "b", "c", "d" }, pairs.Select(p => p.Key));
            Assert.Equal(new[] { "1", "x y", "say \"hi\"", "" }, pairs.Select(p => p.Value));
        }

        private static object CallPrivate(string name, params object[] args)
        {
            try
            {
                // Only private static methods are found; for any other name GetMethod returns
                // null, and Invoke then throws.
                return typeof(AutomatedTests).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [Fact]
        public void DollarNamesAreLookedUpAndOnlyStarredOnesMayBeMissing()
        {
            Dictionary<string, string> environment = new Dictionary<string, string> { { "label", "found" } };
            // $label is resolved from the environment, while *opt=$missing is dropped because its
            // key is starred and its value is unknown, so only Name is left.
            Dictionary<string, string> parsed = (Dictionary<string, string>)CallPrivate("ParseCommandLine", "Name=$label *opt=$missing", environment);
            Assert.Equal(new Dictionary<string, string> { { "Name", "found" } }, parsed);

            // Without the star, an unresolved name throws, and the message names the key.
            Exception e = Assert.ThrowsAny<Exception>(() => CallPrivate("ParseCommandLine", "Name=$missing", environment));
            Assert.Equal("Cannot resolve 'Name' in environment", e.Message);
        }

        [Fact]
        public void NestedFilesPrefixTheirTestsAndUnknownTestsAreRefused()
        {
            string folder = Path.Combine(Path.GetTempPath(), "testruns-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "inner.testrun"), "SelectTemplateNode\n");
            // outer includes inner twice, the second time with Name=$label.
            File.WriteAllText(Path.Combine(folder, "outer.testrun"), "@inner.testrun\n@inner.testrun Name=$label\n");
            File.WriteAllText(Path.Combine(folder, "unknown.testrun"), "SelectTemplateNode\nNoSuchTest\n");
            // LoadTests is given bare file names, so the current directory of the whole process is
            // set to the folder.
            Directory.SetCurrentDirectory(folder);
            // Providers are registered only while the private static TestProviders dictionary is
            // empty, since an earlier test in the process may already have filled it.
            if (((System.Collections.IDictionary)typeof(AutomatedTests).GetField("TestProviders", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count == 0)
                CallPrivate("RegisterTests");
            Dictionary<string, string> environment = new Dictionary<string, string> { { "label", "named" } };

            IEnumerable<Test> tests = (IEnumerable<Test>)CallPrivate("LoadTests", "outer.testrun", "top", environment);
            // Names join with '-': the prefix top, then the include's Name ("named", from $label)
            // or, when it has none, the file's base name inner, then the test.
            Assert.Equal(new[] { "top-inner-SelectTemplateNode", "top-named-SelectTemplateNode" }, tests.Select(t => t.Name));

            tests = (IEnumerable<Test>)CallPrivate("LoadTests", "unknown.testrun", "", environment);
            // LoadTests is lazy: the unknown name throws only when ToList enumerates the result,
            // not when the method is called.
            Exception e = Assert.ThrowsAny<Exception>(() => tests.ToList());
            Assert.Equal("Cannot find test 'NoSuchTest'!", e.Message);
        }
    }
}

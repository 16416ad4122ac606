using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace XenAdmin.Tests
{
    /// <summary>
    /// Marks a test property that the test-run file fills by name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TestAttribute : Attribute
    {
        public bool Required;
    }

    /// <summary>
    /// A test of the runtests command. Its name is NamePrefix-ClassName, or the class name when
    /// the prefix is empty.
    /// </summary>
    public abstract class Test
    {
        [Test]
        public string NamePrefix { get; set; }

        public string Name
        {
            get { return string.IsNullOrEmpty(NamePrefix) ? GetType().Name : NamePrefix + "-" + GetType().Name; }
        }

        public abstract void Run();
    }

    /// <summary>
    /// Calls RunTest on the UI thread every AutomatedTests.TimerTickInterval ms until it returns
    /// true. An exception fails the test, and so does running past TimeLimit.
    /// </summary>
    public abstract class TickTest : Test
    {
        public static readonly TimeSpan TimeLimit = TimeSpan.FromMinutes(2);

        protected abstract bool RunTest();

        public override void Run()
        {
            DateTime end = DateTime.Now + TimeLimit;
            while (DateTime.Now < end)
            {
                bool done = false;
                Exception error = null;
                Program.MainWindow.Invoke(new MethodInvoker(delegate
                {
                    try
                    {
                        done = RunTest();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                }));
                if (error != null)
                    throw error;
                if (done)
                    return;
                Thread.Sleep(AutomatedTests.TimerTickInterval);
            }
            throw new TimeoutException(string.Format("{0} did not finish within {1}", Name, TimeLimit));
        }
    }

    public class TestResult
    {
        public readonly string TestName;
        public readonly Exception Log;

        public TestResult(string name)
            : this(name, null)
        {
        }

        public TestResult(string name, Exception exception)
        {
            TestName = name;
            Log = exception;
        }

        public bool Result
        {
            get { return Log == null; }
        }
    }

    public class MultipleException : Exception
    {
        public readonly List<Exception> exceptions;

        public MultipleException(List<Exception> exceptions)
            : base(string.Join("; ", exceptions.ConvertAll(delegate(Exception e) { return e.Message; }).ToArray()))
        {
            this.exceptions = exceptions;
        }
    }
}

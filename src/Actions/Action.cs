using System;
using System.Threading;
using XenAPI;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAdmin.Actions
{
    /// <summary>
    /// Work that runs on a background thread and is kept in Program.History.
    /// </summary>
    public abstract class Action
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public string Title;
        public Exception Exception;
        public volatile bool IsCompleted;

        public event EventHandler Completed;

        protected Action(string title)
        {
            Title = title;
        }

        public bool Succeeded
        {
            get { return IsCompleted && Exception == null; }
        }

        public void RunAsync()
        {
            lock (Program.History)
                Program.History.Add(this);
            ThreadPool.QueueUserWorkItem(delegate { RunSync(); });
        }

        private void RunSync()
        {
            try
            {
                Run();
            }
            catch (Exception e)
            {
                log.Error(Title, e);
                Exception = e;
            }
            IsCompleted = true;
            EventHandler handler = Completed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected abstract void Run();
    }

    /// <summary>
    /// An action that calls the server through a connection's session.
    /// </summary>
    public abstract class AsyncAction : Action
    {
        protected readonly XenConnection Connection;

        protected AsyncAction(XenConnection connection, string title)
            : base(title)
        {
            Connection = connection;
        }

        protected Session Session
        {
            get { return Connection.Session; }
        }
    }

    /// <summary>
    /// Runs a delegate with the connection's session.
    /// </summary>
    public class DelegatedAsyncAction : AsyncAction
    {
        public delegate void ActionDelegate(Session session);

        private readonly ActionDelegate invoker;

        public DelegatedAsyncAction(XenConnection connection, string title, ActionDelegate invoker)
            : base(connection, title)
        {
            this.invoker = invoker;
        }

        protected override void Run()
        {
            invoker(Session);
        }

        /// <summary>
        /// Runs an action that saves the Local edits of the object, which the caller has locked
        /// before writing them, runs the delegate (if any) and unlocks the object.
        /// </summary>
        public static void SaveChanges(IXenModelObject xenModelObject, string title, ActionDelegate then)
        {
            new DelegatedAsyncAction(xenModelObject.Connection, title, delegate(Session session)
            {
                try
                {
                    xenModelObject.SaveChanges(session);
                    if (then != null)
                        then(session);
                }
                finally
                {
                    xenModelObject.Locked = false;
                }
            }).RunAsync();
        }
    }
}

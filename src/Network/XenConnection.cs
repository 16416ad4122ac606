/*
 * Holds one login to a host and keeps a XenModelObjectCollection in step with it. Connect logs in,
 * registers for events, stores the session and applies the first records, then starts a thread
 * that applies each batch from Event.next. Resolve and ResolveAll turn XenRefs into objects from
 * that collection.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using XenAPI;
using XenAdmin.Model;

namespace XenAdmin.Network
{
    /// <summary>
    /// A logged-in session to one pool. Connect() loads every record into the
    /// XenModelObjectCollection, and a background thread then applies the server's changes.
    /// </summary>
    public class XenConnection
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public readonly string Hostname;
        public readonly string Username;
        private readonly string Password;
        public readonly XenModelObjectCollection XenModelObjectCollection = new XenModelObjectCollection();

        /// <summary>
        /// Volatile because Connect writes it on the caller's thread while EventLoop reads it on
        /// its own; null until Connect succeeds.
        /// </summary>
        private volatile Session _session;

        public XenConnection(string hostname, string username, string password)
        {
            Hostname = hostname;
            Username = username;
            Password = password;
        }

        public Session Session
        {
            get { return _session; }
        }

        public bool IsConnected
        {
            get { return _session != null; }
        }

        /// <summary>
        /// Logs in and loads the records; throws XenAPI.Failure when the server refuses the login.
        /// </summary>
        public void Connect()
        {
            Session session = new Session();
            session.login_with_password(Username, Password);
            List<Event> records = Event.register(session);
            // Stored only after login and registration both succeed, so a thrown Failure leaves
            // IsConnected false; it must be set before the thread starts or EventLoop would exit
            // at once.
            _session = session;
            XenModelObjectCollection.Apply(this, records);

            Thread thread = new Thread(EventLoop);
            thread.Name = "Events from " + Hostname;
            thread.IsBackground = true;
            thread.Start();
        }

        private void EventLoop()
        {
            try
            {
                // Runs until a Failure ends it; nothing here clears _session, and the catch only
                // logs at debug level.
                while (IsConnected)
                    XenModelObjectCollection.Apply(this, Event.next(_session));
            }
            catch (Failure f)
            {
                log.Debug("Event thread ended", f);
            }
        }

        public XenModelObject<T> Resolve<T>(XenRef<T> xenRef) where T : XenObject<T>, new()
        {
            if (xenRef == null)
                return null;
            return XenModelObjectCollection.Get<T>().Find(xenRef.opaque_ref);
        }

        /// <summary>
        /// Drops refs that resolve to null, so three refs with one unknown give a list of two.
        /// </summary>
        public List<XenModelObject<T>> ResolveAll<T>(IEnumerable<XenRef<T>> xenRefs) where T : XenObject<T>, new()
        {
            List<XenModelObject<T>> result = new List<XenModelObject<T>>();
            foreach (XenRef<T> xenRef in xenRefs)
            {
                XenModelObject<T> o = Resolve(xenRef);
                if (o != null)
                    result.Add(o);
            }
            return result;
        }
    }
}

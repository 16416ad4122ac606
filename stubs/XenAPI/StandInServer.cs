// Stand-in server: a plain in-process replacement for the pool's server, which is not available.
// It keeps every record in memory, loaded at the first login from an XML state file (the one
// shipped beside the exe, or the file that STANDIN_SERVER_STATE names), accepts the user name and
// password that file holds, and queues each change as an event for every logged-in session.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace XenAPI
{
    public class Session
    {
        internal bool LoggedIn;
        internal List<Event> Pending;

        /// <summary>
        /// The user name and password are compared with the attributes of the loaded state file,
        /// not checked against the accounts of a real server.
        /// </summary>
        public void login_with_password(string username, string password)
        {
            StandInServer.Login(this, username, password);
        }
    }

    /// <summary>
    /// One change of a record: operation (add, mod or del), ref and a copy of the record.
    /// </summary>
    public class Event
    {
        public string operation;
        public string opaqueRef;
        public IXenObject snapshot;

        /// <summary>
        /// Starts queueing changes for the session and returns every record as an "add" event.
        /// </summary>
        public static List<Event> register(Session session)
        {
            return StandInServer.Register(session);
        }

        /// <summary>
        /// Blocks until changes are queued for the session and returns them all.
        /// </summary>
        public static List<Event> next(Session session)
        {
            return StandInServer.Next(session);
        }
    }

    public static class StandInServer
    {
        private static readonly object sync = new object();
        private static Dictionary<string, IXenObject> records;
        private static readonly List<Session> sessions = new List<Session>();
        private static string username, password;

        /// <summary>
        /// Every host answers the restricted licence: no state file holds a licence, and Load
        /// restores this. Only a test's own call sets it to false.
        /// </summary>
        internal static bool LicenceRestricted = true;

        /// <summary>
        /// Replaces the whole state with the one in the given file.
        /// </summary>
        public static void Load(string path)
        {
            lock (sync)
            {
                XElement root = XDocument.Load(path).Root;
                username = (string)root.Attribute("username");
                password = (string)root.Attribute("password");
                LicenceRestricted = true;
                foreach (Session session in sessions)
                    session.LoggedIn = false;
                sessions.Clear();
                Monitor.PulseAll(sync);
                records = new Dictionary<string, IXenObject>();
                foreach (XElement element in root.Elements())
                {
                    Type type = typeof(StandInServer).Assembly.GetType("XenAPI." + element.Name.LocalName, true);
                    IXenObject record = (IXenObject)Activator.CreateInstance(type);
                    foreach (XAttribute attribute in element.Attributes())
                    {
                        if (attribute.Name == "ref")
                            record.ServerOpaqueRef = attribute.Value;
                        else
                        {
                            // An attribute that names no field, such as a licence, is not read.
                            PropertyInfo p = type.GetProperty(attribute.Name.LocalName);
                            if (p != null)
                                p.SetValue(record, Parse(attribute.Value, p.PropertyType), null);
                        }
                    }
                    records[record.ServerOpaqueRef] = record;
                }
                foreach (IXenObject record in records.Values.ToList())
                    Link(record, true);
            }
        }

        /// <summary>
        /// Keeps the derived ref lists: a record whose field refers to another record is listed in
        /// that record's list named after its class (a VBD's VM lists it in VM.VBDs).
        /// </summary>
        private static void Link(IXenObject record, bool add)
        {
            foreach (PropertyInfo p in record.GetType().GetProperties())
            {
                IXenObject target;
                object value = p.GetValue(record, null);
                if (value == null || !p.PropertyType.IsGenericType || p.PropertyType.GetGenericTypeDefinition() != typeof(XenRef<>)
                    || !records.TryGetValue(value.ToString(), out target))
                    continue;
                PropertyInfo list = target.GetType().GetProperty(record.GetType().Name + "s");
                if (list == null)
                    continue;
                IList refs = (IList)Activator.CreateInstance(list.PropertyType, list.GetValue(target, null));
                object reference = Activator.CreateInstance(list.PropertyType.GetGenericArguments()[0], record.ServerOpaqueRef);
                if (add)
                    refs.Add(reference);
                else
                    refs.Remove(reference);
                list.SetValue(target, refs, null);
                Queue("mod", target);
            }
        }

        private static object Parse(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(XenRef<>))
                return text == "" ? null : Activator.CreateInstance(type, text);
            string[] words = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string word in words)
                    list.Add(Parse(word, type.GetGenericArguments()[0]));
                return list;
            }
            if (type == typeof(Dictionary<string, string>))
                return words.Select(w => w.Split(new char[] { '=' }, 2)).ToDictionary(kv => kv[0], kv => kv[1]);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static void EnsureLoaded()
        {
            if (records != null)
                return;
            string path = Environment.GetEnvironmentVariable("STANDIN_SERVER_STATE");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "state.xml");
            Load(path);
        }

        internal static void Login(Session session, string user, string pass)
        {
            lock (sync)
            {
                EnsureLoaded();
                if (user != username || pass != password)
                    throw new Failure("The username or password you supplied is not valid.");
                session.LoggedIn = true;
                sessions.Add(session);
            }
        }

        private static void Check(Session session)
        {
            if (session == null || !session.LoggedIn)
                throw new Failure("The session is not logged in.");
        }

        internal static List<Event> Register(Session session)
        {
            lock (sync)
            {
                Check(session);
                session.Pending = new List<Event>();
                return records.Values.Select(r => NewEvent("add", r)).ToList();
            }
        }

        internal static List<Event> Next(Session session)
        {
            lock (sync)
            {
                while (session.LoggedIn && session.Pending.Count == 0)
                    Monitor.Wait(sync);
                Check(session);
                List<Event> batch = session.Pending;
                session.Pending = new List<Event>();
                return batch;
            }
        }

        private static Event NewEvent(string operation, IXenObject record)
        {
            MethodInfo copy = record.GetType().GetMethod("Copy");
            return new Event
            {
                operation = operation,
                opaqueRef = record.ServerOpaqueRef,
                snapshot = (IXenObject)copy.Invoke(record, null)
            };
        }

        private static void Queue(string operation, IXenObject record)
        {
            foreach (Session session in sessions)
                if (session.Pending != null)
                    session.Pending.Add(NewEvent(operation, record));
            Monitor.PulseAll(sync);
        }

        #region Record operations the calls are made of

        internal static T Get<T>(Session session, string opaqueRef) where T : XenObject<T>, new()
        {
            lock (sync)
            {
                Check(session);
                IXenObject record;
                if (opaqueRef == null || !records.TryGetValue(opaqueRef, out record) || !(record is T))
                    throw new Failure(string.Format("No {0} has the ref {1}.", typeof(T).Name, opaqueRef));
                return (T)record;
            }
        }

        internal static List<T> All<T>(Session session) where T : XenObject<T>, new()
        {
            lock (sync)
            {
                Check(session);
                return records.Values.OfType<T>().ToList();
            }
        }

        internal static XenRef<T> Create<T>(Session session, T record) where T : XenObject<T>, new()
        {
            lock (sync)
            {
                Check(session);
                record.ServerOpaqueRef = "OpaqueRef:" + Guid.NewGuid();
                PropertyInfo uuid = typeof(T).GetProperty("uuid");
                if (uuid != null && string.IsNullOrEmpty((string)uuid.GetValue(record, null)))
                    uuid.SetValue(record, Guid.NewGuid().ToString(), null);
                records[record.ServerOpaqueRef] = record;
                Queue("add", record);
                Link(record, true);
                return new XenRef<T>(record.ServerOpaqueRef);
            }
        }

        internal static void Modify<T>(Session session, string opaqueRef, Action<T> change) where T : XenObject<T>, new()
        {
            lock (sync)
            {
                T record = Get<T>(session, opaqueRef);
                T before = record.Copy();
                change(record);
                Queue("mod", record);
                if (typeof(T).GetProperties().Any(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(XenRef<>)
                    && !Equals(p.GetValue(before, null), p.GetValue(record, null))))
                {
                    Link(before, false);
                    Link(record, true);
                }
            }
        }

        internal static void Destroy<T>(Session session, string opaqueRef) where T : XenObject<T>, new()
        {
            lock (sync)
            {
                T record = Get<T>(session, opaqueRef);
                Link(record, false);
                records.Remove(opaqueRef);
                Queue("del", record);
            }
        }

        internal static string Save<T>(Session session, string opaqueRef, Dictionary<string, object> changes) where T : XenObject<T>, new()
        {
            Action<T> apply = record =>
            {
                foreach (KeyValuePair<string, object> change in changes)
                    typeof(T).GetProperty(change.Key).SetValue(record, Helper.Copy(change.Value), null);
            };
            if (opaqueRef == null)
            {
                T record = new T();
                apply(record);
                return Create(session, record);
            }
            Modify(session, opaqueRef, apply);
            return opaqueRef;
        }

        #endregion
    }
}

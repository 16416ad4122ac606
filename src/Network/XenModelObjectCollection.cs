/*
 * Keeps a per-connection cache of model objects, with one keyed collection per record type, and
 * applies batches of server events to it. The outer Apply routes each event by the runtime type of
 * its snapshot to the matching Collection<T>, creating that collection on first use. That
 * collection then adds, updates or removes the entry for the event's opaque reference. Only after
 * the whole batch is applied does each touched collection raise BatchCollectionChanged, once, on
 * the thread that called Apply, so listeners that touch controls must move to the UI thread
 * themselves.
 */
using System;
using System.Collections.Generic;
using XenAPI;
using XenAdmin.Model;

namespace XenAdmin.Network
{
    /// <summary>
    /// The connection's cache: one collection of model objects per record class.
    /// </summary>
    public class XenModelObjectCollection
    {
        public abstract class Collection
        {
            /// <summary>
            /// Raised once per batch that changed this collection, not once per event.
            /// </summary>
            public event EventHandler BatchCollectionChanged;

            internal abstract void Apply(XenConnection connection, Event e);

            internal void OnBatchCollectionChanged()
            {
                // The delegate is copied to a local first, so an unsubscribe on another thread
                // between the null check and the call cannot leave a null to invoke.
                EventHandler handler = BatchCollectionChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        public class Collection<T> : Collection where T : XenObject<T>, new()
        {
            /// <summary>
            /// Keyed by opaque reference; every read and write takes a lock on the dictionary
            /// itself.
            /// </summary>
            private readonly Dictionary<string, XenModelObject<T>> objects = new Dictionary<string, XenModelObject<T>>();

            public XenModelObject<T> Find(string opaqueRef)
            {
                XenModelObject<T> o;
                // A null reference returns null before reaching TryGetValue, which would throw on
                // a null key.
                lock (objects)
                    return opaqueRef != null && objects.TryGetValue(opaqueRef, out o) ? o : null;
            }

            public XenModelObject<T>[] ToArray()
            {
                // The values are copied under the lock, so callers get an array they can enumerate
                // while events keep changing the dictionary.
                lock (objects)
                    return new List<XenModelObject<T>>(objects.Values).ToArray();
            }

            internal override void Apply(XenConnection connection, Event e)
            {
                T record = (T)e.snapshot;
                XenModelObject<T> existing;
                lock (objects)
                {
                    // Deleting a reference that is not cached changes nothing.
                    if (e.operation == "del")
                    {
                        objects.Remove(e.opaqueRef);
                        return;
                    }
                    if (!objects.TryGetValue(e.opaqueRef, out existing))
                    {
                        // A new entry keeps two records: a copy, and the event's own snapshot as
                        // received.
                        T local = record.Copy();
                        objects[e.opaqueRef] = new XenModelObject<T>(connection, local, record);
                        return;
                    }
                }
                // Outside the lock: the change handlers may wait for the UI thread.
                existing.Server.UpdateFrom(record);
            }
        }

        private readonly Dictionary<Type, Collection> collections = new Dictionary<Type, Collection>();

        public Collection<T> Get<T>() where T : XenObject<T>, new()
        {
            return (Collection<T>)Get(typeof(T));
        }

        private Collection Get(Type type)
        {
            lock (collections)
            {
                Collection c;
                if (!collections.TryGetValue(type, out c))
                {
                    // Builds Collection<type> by reflection, because only a Type is known here;
                    // the lock makes two threads asking for the same new type share one instance.
                    c = (Collection)Activator.CreateInstance(typeof(Collection<>).MakeGenericType(type));
                    collections[type] = c;
                }
                return c;
            }
        }

        /// <summary>
        /// Applies one batch of events, then raises BatchCollectionChanged once on each collection
        /// that it touched.
        /// </summary>
        internal void Apply(XenConnection connection, List<Event> batch)
        {
            // Collections are raised in order of first touch: for a batch of VM, VBD, VM events,
            // the VM collection fires once and then the VBD collection fires once.
            List<Collection> touched = new List<Collection>();
            foreach (Event e in batch)
            {
                Collection c = Get(e.snapshot.GetType());
                c.Apply(connection, e);
                if (!touched.Contains(c))
                    touched.Add(c);
            }
            foreach (Collection c in touched)
                c.OnBatchCollectionChanged();
        }

        /// <summary>
        /// Each accessor goes through Get, so a collection exists from the first time it is asked
        /// for, even before any event arrives.
        /// </summary>
        public Collection<Pool> Pool { get { return Get<Pool>(); } }
        public Collection<Host> Host { get { return Get<Host>(); } }
        public Collection<VM> VM { get { return Get<VM>(); } }
        public Collection<VM_guest_metrics> VM_guest_metrics { get { return Get<VM_guest_metrics>(); } }
        public Collection<SR> SR { get { return Get<SR>(); } }
        public Collection<SM> SM { get { return Get<SM>(); } }
        public Collection<XenAPI.Network> Network { get { return Get<XenAPI.Network>(); } }
        public Collection<PIF> PIF { get { return Get<PIF>(); } }
        public Collection<VIF> VIF { get { return Get<VIF>(); } }
        public Collection<VDI> VDI { get { return Get<VDI>(); } }
        public Collection<VBD> VBD { get { return Get<VBD>(); } }

        /// <summary>
        /// Each read returns a fresh snapshot array.
        /// </summary>
        public XenModelObject<Pool>[] Pools { get { return Pool.ToArray(); } }
        public XenModelObject<Host>[] Hosts { get { return Host.ToArray(); } }
        public XenModelObject<VM>[] VMs { get { return VM.ToArray(); } }
        public XenModelObject<SR>[] SRs { get { return SR.ToArray(); } }
        public XenModelObject<XenAPI.Network>[] Networks { get { return Network.ToArray(); } }
        public XenModelObject<PIF>[] PIFs { get { return PIF.ToArray(); } }
    }
}

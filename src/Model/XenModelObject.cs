/*
 * Wraps two copies of a XenAPI object of type T: a server copy that receives updates and a local
 * copy that holds pending edits. When the server copy raises PropertyChanged, the named property
 * is copied by reflection onto the local copy without disturbing its Changed flag, and the event
 * is then re-raised through both of this wrapper's events. Edits are committed with SaveChanges or
 * discarded with CancelChanges, and both throw unless Locked is true. Equality, hashing and the
 * fallback ordering all depend on the server opaque ref, which stays null until a ref is assigned.
 */
using System;
using XenAPI;
using XenAdmin.Network;
using System.Windows.Forms;
using System.Reflection;
using XenAdmin.Core;

namespace XenAdmin.Model
{
    /// <summary>
    /// T must have a parameterless constructor so the connection-only constructor can create both
    /// copies itself.
    /// </summary>
    public class XenModelObject<T> : IXenModelObject, IComparable, IEquatable<IXenModelObject>, IComparable<XenModelObject<T>>, IEquatable<XenModelObject<T>> where T : XenObject<T>, new()

    {
        public event XenModelObjectPropertyChangedEventHandler<T> PropertyChanged;
        public event IXenModelObjectPropertyChangedEventHandler IPropertyChanged;

        /// <summary>
        /// Edits are made on this copy; SaveChanges pushes it to the server and CancelChanges
        /// resets it from _server.
        /// </summary>
        private readonly T _local;
        private readonly T _server;

        private bool _locked;

        private bool in_error;

        /// <summary>
        /// The caller supplies both copies and they are not checked for null; the handler is
        /// attached before the connection is set.
        /// </summary>
        public XenModelObject(XenConnection connection, T local, T server)
        {
            _local = local;
            _server = server;
            Server.PropertyChanged += Server_PropertyChanged;

            _server.Connection = connection;
        }

        /// <summary>
        /// Both copies start empty, so ServerOpaqueRef is null and ExistsOnServer is false until a
        /// first save assigns a ref.
        /// </summary>
        public XenModelObject(XenConnection connection)
        {
            _server = new T();
            _local = new T();
            _server.Connection = connection;
            Server.PropertyChanged += Server_PropertyChanged;
        }

        #region Properties
        public XenConnection Connection
        {
            get { return _server.Connection; }
        }

        public T Local
        {
            get { return _local; }
        }

        public T Server
        {
            get { return _server; }
        }

        public string ServerOpaqueRef
        {
            get { return _server.ServerOpaqueRef; }
            set { _server.ServerOpaqueRef = value; }
        }

        public bool ExistsOnServer
        {
            get { return ServerOpaqueRef != null; }
        }

        public bool Locked
        {
            get { return _locked; }
            set
            {
                // Only a real change of state notifies; setting the same value again does nothing.
                if (_locked != value)
                {
                    _locked = value;
                    // NOTE: this needs to be called on invoke since other threads may be waiting on
                    // this object to lock and will then try to call NotifyPropertyChanged here from
                    // the main GUI thread, causing a deadlock
                    Program.Invoke(Program.MainWindow, delegate()
                    {
                        // Notifying both copies makes anything bound to either of them re-read its
                        // values after the lock state changes.
                        Server.NotifyPropertyChanged("uuid");
                        Local.NotifyPropertyChanged("uuid");
                    });
                }
            }
        }

        public bool InError
        {
            get
            {
                return in_error;
            }
            set { in_error = value; }
        }

        #endregion

        #region SaveChanges

        /// <summary>
        /// Returns the ref reported by Local.SaveChanges when there were local edits, otherwise
        /// null, so null means nothing was sent rather than a failure.
        /// </summary>
        public string SaveChanges(Session session)
        {
            if (!Locked)
            {
                throw new InvalidOperationException("Instance must be locked before calling SaveChanges()");
            }

            // Checked after the lock test, so a forced exit stops before any call reaches the
            // session.
            if (Program.ForcedExiting)
                throw new CancelledException();

            string new_ref;
            if (_local.Changed)
            {
                new_ref = Local.SaveChanges(session, ServerOpaqueRef, _server);
                // On a first save the ref is null, so the returned ref becomes this object's
                // identity; its hash code changes at that moment.
                if (ServerOpaqueRef == null)
                {
                    ServerOpaqueRef = new_ref;
                }
                // Cleared only after Local.SaveChanges returns; if that call throws, the edits
                // stay pending and can be saved again.
                _local.Changed = false;
            }
            else
            {
                new_ref = null;
            }
            return new_ref;
        }

        public void CancelChanges()
        {
            if (!Locked)
            {
                throw new InvalidOperationException("This instance must be locked before calling CancelChanges()");
            }

            EraseLocalChanges();
        }


        #endregion

        #region Private XenObject specific methods

        private void EraseLocalChanges()
        {
            // The copy itself may set Changed, so the flag is cleared only after all server values
            // are in place.
            _local.UpdateFrom(_server);
            _local.Changed = false;
        }

        #endregion

        #region Private Property/event related code

        /// <summary>
        /// Non-public instance properties are included so that change names for private properties
        /// still resolve; static properties are not.
        /// </summary>
        private readonly static BindingFlags _bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The name must match an instance property of the object's runtime type, or GetValue is
        /// called on a null PropertyInfo and throws.
        /// </summary>
        private static object GetProperty(object o, string name)
        {
            return o.GetType().GetProperty(name, _bindingFlags).GetValue(o, null);
        }

        private static void SetProperty(object o, string name, object value)
        {
            o.GetType().GetProperty(name, _bindingFlags).SetValue(o, value, null);
        }

        void Server_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Captured first because the local copy's setter may mark it changed; restoring the
            // flag keeps server-driven updates from looking like user edits.
            bool changed = _local.Changed;

            object value = GetProperty(_server, e.PropertyName);
            object ourValue = GetProperty(_local, e.PropertyName);

            // if it's ok to copy across (we have no value or it's different...)
            if (ourValue == null || !Helper.AreEqual(ourValue, value))
            {
                // copy property accross
                SetProperty(_local, e.PropertyName, value);

                // don't let this change the changed state of _local
                _local.Changed = changed;
            }

            // Both events fire for every server change, whether or not a value was copied.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }

            if (IPropertyChanged != null)
            {
                IPropertyChanged(this, e);
            }
        }
        #endregion

        #region IEquatable<XenModelObject> and IEquatable<IXenModelObject> Members
        public bool Equals(IXenModelObject other)
        {
            // Identity is the server opaque ref. An object that is not yet saved has a null ref
            // and equals only itself, as its hash code does.
            return other != null && (ServerOpaqueRef != null ? ServerOpaqueRef == other.ServerOpaqueRef : ReferenceEquals(this, other));
        }

        public bool Equals(XenModelObject<T> other)
        {
            return Equals((IXenModelObject)other);
        }
        #endregion

        #region Object overrides

        /// <summary>
        /// Any object that is not a XenModelObject&lt;T&gt;, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            XenModelObject<T> xmo = obj as XenModelObject<T>;
            if (xmo != null)
            {
                return Equals(xmo);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Matches Equals: objects with the same ref share a hash, and unsaved objects fall
            // back to identity, as they equal only themselves.
            if (ServerOpaqueRef != null)
            {
                return ServerOpaqueRef.GetHashCode();
            }

            return base.GetHashCode();
        }
        #endregion

        #region IComparable<XenModelObject> and IComparable<IXenModelObject> Members

        /// <summary>
        /// The T comparer decides first; a zero result or a T without XenObjectComparable&lt;T&gt;
        /// falls to comparing the refs as strings, which needs ServerOpaqueRef to be non-null.
        /// </summary>
        public int CompareTo(XenModelObject<T> other)
        {
            XenObjectComparable<T> thisComparableObject = Server as XenObjectComparable<T>;
            if (thisComparableObject != null)
            {
                // If objects type can compare to each other use their comparison, if the result non zero return it.
                int res = thisComparableObject.CompareTo(Connection, other);
                if (res != 0)
                {
                    return res;
                }
            }

            // Fall back onto opaque ref comparison
            return ServerOpaqueRef.CompareTo(other.ServerOpaqueRef);
        }

        #endregion

        #region IComparable and IComparable<IXenModelObject> Members

        public int CompareTo(Object obj)
        {
            XenModelObject<T> xmo = obj as XenModelObject<T>;
            if (xmo != null)
            {
                // Use IComparable<XenObject> if we can
                return CompareTo(xmo);
            }
            else
            {
                // For other model types, a natural comparison of names is used, so "vm2" sorts
                // before "vm10".
                IXenModelObject ixmo = obj as IXenModelObject;
                if (ixmo == null)
                {
                    // Name us greater than a non API object
                    return -1;
                }

                // Use name comparison if we can't
                return Helpers.NaturalCompare(this.GetName(), ixmo.GetName());
            }
        }
        #endregion

        #region ToString method
        /// <summary>
        /// Returns a string representation of the XenAPI object
        /// </summary>
        /// <returns>A natural language name for this object</returns>
        public override string ToString()
        {
            // Types that implement XenObjectToStringable need the connection to build their
            // display name.
            if (this.Server is XenObjectToStringable)
            {
                return ((XenObjectToStringable)this.Server).ToString(Connection);
            }
            else
            {
                return Server.ToString();
            }
        }

        #endregion

        public IXenObject LocalXenObject
        {
            get { return Local; }
        }

        public IXenObject ServerXenObject
        {
            get { return Server; }
        }

        /// <summary>
        /// Checks if this Server object should be hidden via the IamHideable interface
        /// </summary>
        public bool IsHidden
        {
            get
            {
                IamHideable obj = Server as IamHideable;
                // Types that do not implement IamHideable are never hidden.
                return obj != null && obj.IsHidden;
            }
        }
    }
}

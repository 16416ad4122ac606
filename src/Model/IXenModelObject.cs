/*
 * Defines the shared contract for model objects that wrap XenAPI records: each exposes its
 * connection, server opaque ref, a lock flag, a save operation run with a session, and both a
 * local and a server copy of the record. Optional interfaces add connection-aware comparison and
 * naming and a hidden flag, and the delegates carry property-change notices.
 */
using System.ComponentModel;
using XenAPI;
using XenAdmin.Network;

namespace XenAdmin.Model
{
    public delegate void XenModelObjectPropertyChangedEventHandler<T>(XenModelObject<T> sender, PropertyChangedEventArgs e) where T : XenObject<T>, new();
    public delegate void IXenModelObjectPropertyChangedEventHandler(IXenModelObject sender, PropertyChangedEventArgs e);

    /// <summary>
    /// A model object of any record class: its connection, ref, lock and the two copies.
    /// </summary>
    public interface IXenModelObject
    {
        XenConnection Connection { get; }
        string ServerOpaqueRef { get; set; }
        bool Locked { get; set; }
        string SaveChanges(Session session);
        IXenObject LocalXenObject { get; }
        IXenObject ServerXenObject { get; }
    }

    public interface XenObjectComparable<T> where T : XenObject<T>, new()
    {
        int CompareTo(XenConnection connection, XenModelObject<T> other);
    }

    public interface XenObjectToStringable
    {
        string ToString(XenConnection connection);
    }

    public interface IamHideable
    {
        bool IsHidden { get; }
    }

    public static class XenModelObjectExtensions
    {
        /// <summary>
        /// Returns the parameterless ToString(), not the connection-aware ToString from
        /// XenObjectToStringable.
        /// </summary>
        public static string GetName(this IXenModelObject o)
        {
            return o.ToString();
        }
    }
}

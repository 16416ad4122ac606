using XenAdmin.Actions;
using XenAdmin.Model;

namespace XenAdmin.SettingsPanels
{
    /// <summary>
    /// A page of the properties dialog that edits one object.
    /// </summary>
    public interface IEditPage
    {
        IXenModelObject XenModelObject { set; }
        bool HasChanged { get; }
        bool ValidToSave { get; }
        void ShowLocalValidationMessages();

        /// <summary>
        /// Writes the page's edits into the object's Local copy and returns what must still be
        /// done on the server, or null.
        /// </summary>
        DelegatedAsyncAction.ActionDelegate SaveSettings();
        void RevertSettings();
        void Cleanup();
    }
}

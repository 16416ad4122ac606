using System;
using System.Collections.Generic;
using XenAPI;

namespace XenAdmin.Wizards.NewSRWizard_Pages
{
    /// <summary>
    /// The page of one SR type: what the wizard needs to create, introduce or reattach it.
    /// </summary>
    public interface ISrFrontend
    {
        /// <summary>
        /// The UUID of the SR at the location, or empty for a new SR.
        /// </summary>
        string UUID { get; set; }
        string SrName { get; set; }
        string Description { get; }
        SR.SRTypes Type { get; }
        string ContentType { get; }
        Dictionary<string, string> DeviceConfig { get; }
        string FrontendBlurb { get; }
        bool IsEnhancedSR { get; }
        bool ShowIntroducePrompt { get; }
        bool ShowReattachWarning { get; }

        void OnPageShow(WizardProgressEventArgs e);
        void OnPageExit(WizardProgressEventArgs e);
        bool EnableNext();
        bool EnablePrevious();
        bool EnableFinish();

        /// <summary>
        /// Returns true when the failure is dealt with and the wizard should stay open.
        /// </summary>
        bool OnError(Exception exception);
    }

    public static class SrWizardHelpers
    {
        /// <summary>
        /// The SR with the UUID on any connection, or null.
        /// </summary>
        public static XenAdmin.Model.XenModelObject<SR> SrInUse(string uuid)
        {
            if (string.IsNullOrEmpty(uuid))
                return null;
            foreach (XenAdmin.Network.XenConnection connection in Program.Connections)
                foreach (XenAdmin.Model.XenModelObject<SR> sr in connection.XenModelObjectCollection.SRs)
                    if (sr.Server.uuid == uuid)
                        return sr;
            return null;
        }
    }
}

/*
 * Defines the SR types the new-SR wizard offers, each as a fixed set of arguments to SrFrontend.
 * Each constructor passes its SR type, content type, blurb, enhanced flag, default name and
 * device-config key/label pairs to the base, which builds the page and does all the work.
 */
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Network;

namespace XenAdmin.Wizards.NewSRWizard_Pages
{
    public class VHDoNFS : SrFrontend
    {
        public VHDoNFS(XenConnection connection, MethodInvoker updateButtons)
            : base(connection, updateButtons, SR.SRTypes.nfs, "user", Messages.NEWSR_NFS_BLURB, false, Messages.SRWIZARD_NFS_STORAGE,
                "server", Messages.NEWSR_SERVER, "serverpath", Messages.NEWSR_SERVER_PATH)
        {
        }
    }

    public class LVMoISCSI : SrFrontend
    {
        public LVMoISCSI(XenConnection connection, MethodInvoker updateButtons, Form wizard)
            : base(connection, updateButtons, SR.SRTypes.lvmoiscsi, "user", Messages.NEWSR_ISCSI_BLURB, false, Messages.SRWIZARD_STORAGE_NAME,
                "target", Messages.NEWSR_TARGET, "targetIQN", Messages.NEWSR_TARGET_IQN, "SCSIid", Messages.NEWSR_SCSI_ID)
        {
        }
    }

    /// <summary>
    /// One of two types here that pass enhanced as true, so IsEnhancedSR is true. Its "password"
    /// key ends in "password", so the base masks that row.
    /// </summary>
    public class NetApp : SrFrontend
    {
        public NetApp(XenConnection connection, MethodInvoker updateButtons)
            : base(connection, updateButtons, SR.SRTypes.netapp, "user", Messages.NEWSR_NETAPP_BLURB, true, Messages.SRWIZARD_STORAGE_NAME,
                "target", Messages.NEWSR_TARGET, "username", Messages.NEWSR_USERNAME, "password", Messages.NEWSR_PASSWORD,
                "aggregate", Messages.NEWSR_AGGREGATE)
        {
        }
    }

    public class LVMoHBA : SrFrontend
    {
        public LVMoHBA(XenConnection connection, MethodInvoker updateButtons)
            : base(connection, updateButtons, SR.SRTypes.lvmohba, "user", Messages.NEWSR_HBA_BLURB, false, Messages.SRWIZARD_STORAGE_NAME,
                "SCSIid", Messages.NEWSR_SCSI_ID)
        {
        }
    }

    /// <summary>
    /// Uses content type "iso" instead of "user". With the single key "location", the page shows
    /// name, description and one share field.
    /// </summary>
    public class NFS_ISO : SrFrontend
    {
        public NFS_ISO(XenConnection connection, MethodInvoker updateButtons)
            : base(connection, updateButtons, SR.SRTypes.iso, "iso", Messages.NEWSR_NFS_ISO_BLURB, false, Messages.SRWIZARD_NFS_LIBRARY,
                "location", Messages.NEWSR_SHARE)
        {
        }
    }

    /// <summary>
    /// The key "cifspassword" also ends in "password", so the base masks this box even though the
    /// key differs from the NetApp and EqualLogic ones.
    /// </summary>
    public class CIFS_ISO : SrFrontend
    {
        public CIFS_ISO(XenConnection connection, MethodInvoker updateButtons)
            : base(connection, updateButtons, SR.SRTypes.iso, "iso", Messages.NEWSR_CIFS_ISO_BLURB, false, Messages.SRWIZARD_STORAGE_NAME,
                "location", Messages.NEWSR_SHARE, "username", Messages.NEWSR_USERNAME, "cifspassword", Messages.NEWSR_PASSWORD)
        {
        }
    }

    /// <summary>
    /// The other type with enhanced set to true. Its four keys give four rows, and Finish waits
    /// until all four are filled.
    /// </summary>
    public class EqualLogic : SrFrontend
    {
        public EqualLogic(XenConnection connection, MethodInvoker updateButtons)
            : base(connection, updateButtons, SR.SRTypes.equal, "user", Messages.NEWSR_EQUALLOGIC_BLURB, true, Messages.SRWIZARD_STORAGE_NAME,
                "target", Messages.NEWSR_TARGET, "username", Messages.NEWSR_USERNAME, "password", Messages.NEWSR_PASSWORD,
                "storagepool", Messages.NEWSR_STORAGE_POOL)
        {
        }
    }
}

using System.Drawing;

namespace XenAdmin.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// The upsell icon: a blank placeholder.
        /// </summary>
        internal static Bitmap upsell_16
        {
            get { return new Bitmap(16, 16); }
        }
    }
}

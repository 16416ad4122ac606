using System;

namespace XenAdmin
{
    /// <summary>
    /// Thrown when work is abandoned because the program is exiting.
    /// </summary>
    public class CancelledException : Exception
    {
    }
}

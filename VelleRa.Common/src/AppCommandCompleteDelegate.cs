using System.Collections;

namespace VelleRa.Common
{
    /// <summary>
    /// Called when a command completes, with the results the handlers added to it.
    /// </summary>
    public delegate void AppCommandCompleteDelegate(Hashtable htRes);
}

using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// Tests that point the application-data folder (XDG_CONFIG_HOME) at a folder of their own run
    /// one at a time, and apart from every other test, which would otherwise read that folder
    /// meanwhile.
    /// </summary>
    [CollectionDefinition("Application data", DisableParallelization = true)]
    public class ApplicationDataCollection
    {
    }
}

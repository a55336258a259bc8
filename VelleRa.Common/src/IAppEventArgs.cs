namespace VelleRa.Common
{
    /// <summary>
    /// The data an event carries.
    /// </summary>
    public interface IAppEventArgs
    {
        object GetData(string key);
    }
}

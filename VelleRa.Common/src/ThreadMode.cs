namespace VelleRa.Common
{
    /// <summary>
    /// Where a handler runs: on the calling thread, on the thread pool, or on the thread of its
    /// UI control.
    /// </summary>
    public enum ThreadMode
    {
        Current,
        Async,
        UI
    }
}

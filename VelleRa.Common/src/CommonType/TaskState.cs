using System;

namespace VelleRa.Common.CommonType
{
    /// <summary>
    /// State of a download task, named one way by the download engine and another by the
    /// download list; names of one state have one value. ANY and DOWNLOADING are filters of the
    /// engine's task lists: every task, and the running ones.
    /// </summary>
    [Serializable]
    public enum TaskState
    {
        ANY = -1,

        Created = 0,
        Ready = Created,

        Running = 1,
        Working = Running,
        DOWNLOADING = Running,

        Paused = 2,
        Pause = Paused,

        Failure = 3,
        Error = Failure,

        Finished = 4,
        COMPLETE = Finished,
        Complete = Finished,

        Deleted = 5,
    }
}

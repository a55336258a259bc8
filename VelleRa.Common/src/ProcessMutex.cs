using System;
using System.IO;
using System.Threading;

namespace VelleRa.Common
{
    /// <summary>
    /// A named mutex shared between processes, in place of System.Threading.Mutex, whose names
    /// Mono does not share between processes. It is a lock on a file named after it in the temp
    /// folder; the system drops the lock when the holding process ends. createdNew tells whether
    /// no other process held it.
    /// </summary>
    public class ProcessMutex
    {
        private FileStream _lockFile;

        private bool _owned = false;

        public ProcessMutex(bool initiallyOwned, string name)
        {
            bool createdNew;
            Open(initiallyOwned, name, out createdNew);
        }

        public ProcessMutex(bool initiallyOwned, string name, out bool createdNew)
        {
            Open(initiallyOwned, name, out createdNew);
        }

        public bool WaitOne()
        {
            while (!TryLock())
            {
                Thread.Sleep(100);
            }
            return true;
        }

        public void ReleaseMutex()
        {
            if (_owned)
            {
                _lockFile.Unlock(0, 1);
                _owned = false;
            }
        }

        private void Open(bool initiallyOwned, string name, out bool createdNew)
        {
            _lockFile = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"),
                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            createdNew = TryLock();
            if (!initiallyOwned)
            {
                ReleaseMutex();
            }
        }

        private bool TryLock()
        {
            if (!_owned)
            {
                try
                {
                    _lockFile.Lock(0, 1);
                    _owned = true;
                }
                catch (IOException)
                {
                }
            }
            return _owned;
        }
    }
}

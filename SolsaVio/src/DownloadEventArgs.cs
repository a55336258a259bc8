/*
 * Event data that carries a single URL string, which can still be changed after construction.
 */
using System;

namespace SolsaVio
{
    [Serializable]
    public class DownloadEventArgs : EventArgs
    {
        private string _url;
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public DownloadEventArgs(string url)
        {
            this._url = url;
        }
    }
}

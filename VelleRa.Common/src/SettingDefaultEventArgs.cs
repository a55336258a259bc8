/*
 * Carries the guid of the plug-in whose settings are to be reset, set at construction but still
 * writable.
 */
using System;

namespace VelleRa.Common
{
    public class SettingDefaultEventArgs:EventArgs
    {
        private string _guid;

        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public SettingDefaultEventArgs(string guid)
        {
            this._guid = guid;
        }
    }
}

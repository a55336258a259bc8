/*
 * Holds one keyboard shortcut as three modifier flags (Control, Alt, Shift) plus an integer key
 * value, each kept in a private field behind a plain get/set property. It is serializable, and the
 * empty constructor lets an instance be created first and filled through the setters.
 */
using System;

namespace VelleRa.ConfigReader
{
    [Serializable]
    public class ClientShortCutKey
    {
        private bool _hasControlKey = false;
        private bool _hasAltKey = false;
        private bool _hasShiftKey = false;
        private int _keyValue = 0;
        public bool HasControlKey
        {
            get
            {
                return _hasControlKey;
            }
            set
            {
                _hasControlKey = value;
            }
        }
        public bool HasAltKey
        {
            get
            {
                return _hasAltKey;
            }
            set
            {
                _hasAltKey = value;
            }
        }
        public bool HasShiftKey
        {
            get
            {
                return _hasShiftKey;
            }
            set
            {
                _hasShiftKey = value;
            }
        }

        public int KeyValue
        {
            get
            {
                return _keyValue;
            }
            set
            {
                _keyValue = value;
            }
        }
        /// <summary>
        /// Arguments come in control, alt, shift order, and any flag left false simply means that
        /// modifier is not part of the shortcut.
        /// </summary>
        public ClientShortCutKey(bool control, bool alt, bool shift, int keyValue)
        {
            this._hasControlKey = control;
            this._hasShiftKey = shift;
            this._hasAltKey = alt;
            this._keyValue = keyValue;
        }
        public ClientShortCutKey()
        { }
    }
}

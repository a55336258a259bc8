/*
 * Describes one buffer slot: a fixed 40960-byte array plus a start position, a filled size and two
 * status flags. A new item starts empty at index 0, marked free and not in use.
 */
using System;

namespace VelleRa
{
    /// <summary>
    /// 缓冲区
    /// </summary>
    public class BufferItem
    {
        /// <summary>
        /// Every constructed item allocates exactly this many bytes; Size is meant to stay within
        /// 0..BufLen, but no setter checks it.
        /// </summary>
        public const int BufLen = 40960;
        private byte[] _buffer = null;
        private long _startIndex = 0;
        private int _size = 0;
        /// <summary>
        /// Set to true by the constructor, so a freshly made item always reports free.
        /// </summary>
        private bool _isFree = false;
        private bool _isUsing = false;
        public bool IsUsing
        {
            get { return this._isUsing; }
            set { this._isUsing = value; }
        }
        public byte[] Buffer
        {
            get { return this._buffer; }
            set { this._buffer = value; }
        }

        public long StartIndex
        {
            get { return this._startIndex; }
            set { this._startIndex = value; }
        }

        public int Size
        {
            get { return this._size; }
            set { this._size = value; }
        }

        public bool IsFree
        {
            get { return this._isFree; }
            set { this._isFree = value; }
        }

        public BufferItem()
        {
            _buffer = new byte[BufLen];
            this._startIndex = 0;
            this._size = 0;
            this.IsFree = true;
        }
    }
}

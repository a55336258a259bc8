/*
 * Keeps a pool of 40 KB buffers in a linked list and hands them out one at a time. GetFreeBuffer
 * claims the first item flagged free under a lock on the list. When none is free it raises
 * BufferFull and searches again.
 */
using System;
using System.Collections.Generic;

namespace VelleRa
{
	public delegate void BufferFullEventHandler();

	public class BufferItem
	{
		private byte[] _buffer;

		public byte[] Buffer
		{
			get { return _buffer; }
			set { _buffer = value; }
		}
		private int _size;

		public int Size
		{
			get { return _size; }
			set { _size = value; }
		}
		private long _startIndex;

		public long StartIndex
		{
			get { return _startIndex; }
			set { _startIndex = value; }
		}
		private bool _isUsing;

		public bool IsUsing
		{
			get { return _isUsing; }
			set { _isUsing = value; }
		}
		private bool _isFree;

		public bool IsFree
		{
			get { return _isFree; }
			set { _isFree = value; }
		}

		public BufferItem()
		{
			// Each buffer holds 40 * 1024 = 40960 bytes, the most any single read into it can
			// take.
			_buffer	= new byte[40 * 1024];			//40k
			_size		= 0;
			// -1 stands until a reader sets StartIndex to the file offset of the bytes it copies
			// in.
			_startIndex	= -1;
			_isUsing	= false;
			_isFree = true;
		}
	}

	public class BufferManager
	{
		private LinkedList<BufferItem> _bufList;

		public LinkedList<BufferItem> BufList
		{
			get { return _bufList; }
			set { _bufList = value; }
		}

		public BufferManager(int bufCount)
		{
			_bufList = new LinkedList<BufferItem>();
			for (int i = 0; i < bufCount; i++)
			{
				_bufList.AddLast(new BufferItem());
			}
		}

		public event BufferFullEventHandler BufferFull;

		public BufferItem GetFreeBuffer()
		{
			lock (_bufList)
			{
				foreach (BufferItem bufItem in _bufList)
				{
					if (bufItem.IsFree)
					{
						// The item is claimed inside the lock so two threads cannot receive the
						// same item.
						bufItem.IsFree = false;
						return bufItem;
					}
				}
			}
			// With no free item and no BufferFull subscriber the caller gets null; otherwise the
			// handler runs and the search repeats.
			if (BufferFull == null)
			{
				return null;
			}
			BufferFull();
			return GetFreeBuffer();
		}
	}
}

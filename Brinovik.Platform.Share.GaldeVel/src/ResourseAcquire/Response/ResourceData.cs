/*
 * Holds a resource's id, name, type, raw bytes and creation and update times as plain settable
 * properties, with no parsing or validation.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.ResourseAcquire.Response
{
    [Serializable]
	public class ResourceData
	{
		private string _resID;
		private string _resName;
		private string _resType;		
		private byte[] _resData;
		/// <summary>
		/// Both times stay DateTime.MinValue until set.
		/// </summary>
		private DateTime _createTime;
		private DateTime _updateTime;

		public string ResID
		{
			get
			{
				return _resID;
			}
			set
			{
				_resID = value;
			}
		}

		public string ResName
		{
			get
			{
				return _resName;
			}
			set
			{
				_resName = value;
			}
		}

		public string ResType
		{
			get
			{
				return _resType;
			}
			set
			{
				_resType = value;
			}
		}

		public byte[] ResData
		{
			get
			{
				return _resData;
			}
			set
			{
				_resData = value;
			}
		}

		public DateTime CreateTime
		{
			get
			{
				return _createTime;
			}
			set
			{
				_createTime = value;
			}
		}

		public DateTime UpdateTime
		{
			get
			{
				return _updateTime;
			}
			set
			{
				_updateTime = value;
			}
		}

		/// <summary>
		/// Returns the same array reference as ResData, not a copy, so changes through either reach
		/// the stored bytes.
		/// </summary>
		public byte[] GetBuffer()
		{
			return _resData;
		}
	}
}

/*
 * Wraps a RAS error code in an exception whose message comes from RasGetErrorString, and keeps the
 * raw code in ErrorCode.
 */
using System;
using System.Text;

namespace VelleRa
{
	[Serializable]
	public class RasException : ApplicationException
	{
		#region Variable(s)
		private uint _errorCode;
		#endregion

		#region Contructor(s)
		public RasException(uint errorCode) : base(CodeToMessage(errorCode))
		{
			_errorCode = errorCode;
		}

		public RasException(uint errorCode, Exception innerException) : base(CodeToMessage(errorCode), innerException)
		{
			_errorCode = errorCode;
		}
		#endregion

		#region Property(s)

		/// <summary>
		/// 错误代码
		/// </summary>
		public uint ErrorCode
		{
			get
			{
				return _errorCode;
			}
		}

		#endregion

		#region static Method(s)
		public static string CodeToMessage(uint errorCode)
		{
			string ret = string.Empty;
			try
			{
				StringBuilder sb = new StringBuilder(512);
				uint result = RasApi.RasGetErrorString(errorCode, sb, sb.Capacity);
				// A zero result means the buffer holds the error text; otherwise the message stays
				// empty. If the call throws, the message falls back to the code plus the exception
				// text.
				if (result <= 0)
				{
					ret = sb.ToString();
				}
			}
			catch (Exception ex)
			{
				ret = string.Format("ErrorCode:{0},{1}",errorCode, ex.Message);
			}

			return ret;
		}
		#endregion
	}
}

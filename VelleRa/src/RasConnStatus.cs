using System;

namespace VelleRa
{
	/// <summary>
	/// RASCONNSTATE: the states a dial passes through. The numbers are the Windows values the
	/// dial callback reports; the names are the keys of their texts (ResEnum.RUCodeBehind).
	/// </summary>
	public enum RasConnStatus
	{
		RASCS_OpenPort = 0,
		RASCS_PortOpened,
		RASCS_ConnectDevice,
		RASCS_DeviceConnected,
		RASCS_AllDevicesConnected,
		RASCS_Authenticate,
		RASCS_AuthNotify,
		RASCS_AuthRetry,
		RASCS_AuthCallback,
		RASCS_AuthChangePassword,
		RASCS_AuthProject,
		RASCS_AuthLinkSpeed,
		RASCS_AuthAck,
		RASCS_ReAuthenticate,
		RASCS_Authenticated,
		RASCS_PrepareForCallback,
		RASCS_WaitForModemReset,
		RASCS_WaitForCallback,
		RASCS_Projected,
		RASCS_StartAuthentication,
		RASCS_CallbackComplete,
		RASCS_LogonNetwork,
		RASCS_SubEntryConnected,
		RASCS_SubEntryDisconnected,

		RASCS_Interactive = 0x1000,
		RASCS_RetryAuthentication,
		RASCS_CallbackSetByCaller,
		RASCS_PasswordExpired,
		RASCS_InvokeEapUI,

		RASCS_Connected = 0x2000,
		RASCS_Disconnected
	}

	/// <summary>
	/// What a dial connection reports to its listeners: the state reached, the RAS (or DHCP+)
	/// error code, 0 when none, and the text shown for it.
	/// </summary>
	public class RasDialNotifyEventArgs : EventArgs
	{
		private RasConnStatus _state;
		private int _errorCode;
		private string _message;

		public RasDialNotifyEventArgs(RasConnStatus state, int errorCode, string message)
		{
			_state = state;
			_errorCode = errorCode;
			_message = message;
		}

		public RasConnStatus State
		{
			get { return _state; }
		}

		public int ErrorCode
		{
			get { return _errorCode; }
		}

		public string Message
		{
			get { return _message; }
		}
	}

	/// <summary>
	/// The counters of a dial connection; ConnectDuration is in seconds.
	/// </summary>
	public class ConncetionStatistics
	{
		public uint BytesReceived;
		public uint BytesTransmitted;
		public uint FramesRecieved;
		public uint FramesTransmitted;
		public uint ConnectionBps;
		public int ConnectDuration;
	}

	/// <summary>
	/// How a dial connection goes on line.
	/// </summary>
	public enum ConnectionType
	{
		Pppoe,
		DhcpPlusConn
	}
}

using System;
using System.Runtime.InteropServices;

namespace VelleRa
{
	/// <summary>
	/// String lengths of ras.h (RAS_Max*, UNLEN, PWLEN, DNLEN, MAX_PATH). Buffers hold one more
	/// character for the terminating NUL, as in the Windows headers.
	/// </summary>
	public static class RasDefaults
	{
		public const int RAS_MaxEntryName = 256;
		public const int RAS_MaxDeviceType = 16;
		public const int RAS_MaxDeviceName = 128;
		public const int RAS_MaxPhoneNumber = 128;
		public const int RAS_MaxCallbackNumber = RAS_MaxPhoneNumber;
		public const int RAS_MaxAreaCode = 10;
		public const int RAS_MaxPadType = 32;
		public const int RAS_MaxX25Address = 200;
		public const int RAS_MaxFacilities = 200;
		public const int RAS_MaxUserData = 200;
		public const int RAS_MaxIpAddress = 15;
		public const int RAS_MaxDnsSuffix = 256;
		public const int UNLEN = 256;
		public const int PWLEN = 256;
		public const int DNLEN = 15;
		public const int MAX_PATH = 260;
	}

	/// <summary>
	/// LUID: a locally unique identifier.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct WinLUID
	{
		public uint LowPart;
		public int HighPart;
	}

	/// <summary>
	/// RASIPADDR: an IPv4 address as four bytes a.b.c.d.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct WinRasIPAddr
	{
		public byte a;
		public byte b;
		public byte c;
		public byte d;
	}

	/// <summary>
	/// RASCONN before Windows 4.0: the handle and the entry name only.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct WinRasConn
	{
		public int dwSize;
		public IntPtr hrasconn;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxEntryName + 1)]
		public string szEntryName;
	}

	/// <summary>
	/// RASENTRYNAME before Windows 5.0.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct WinRasEntryName
	{
		public int dwSize;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxEntryName + 1)]
		public string szEntryName;
	}

	/// <summary>
	/// RASENTRYNAME of Windows 5.0: adds the flags (REN_User / REN_AllUsers) and the phone book path.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct WinRasEntryName500
	{
		public int dwSize;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxEntryName + 1)]
		public string szEntryName;
		public int dwFlags;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.MAX_PATH + 1)]
		public string szPhonebookPath;
	}

	/// <summary>
	/// RASDIALPARAMS before Windows 4.1. dwSize is set to the size of the class made.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class WinRasDialParams
	{
		public int dwSize;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxEntryName + 1)]
		public string szEntryName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxPhoneNumber + 1)]
		public string szPhoneNumber;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxCallbackNumber + 1)]
		public string szCallbackNumber;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.UNLEN + 1)]
		public string szUserName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.PWLEN + 1)]
		public string szPassword;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.DNLEN + 1)]
		public string szDomain;

		public WinRasDialParams()
		{
			dwSize = Marshal.SizeOf(GetType());
		}
	}

	/// <summary>
	/// RASDIALPARAMS of Windows 4.1: adds the subentry and the callback id.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class WinRasDialParams401 : WinRasDialParams
	{
		public int dwSubEntry;
		public IntPtr dwCallbackId;
	}

	/// <summary>
	/// RAS_STATS: counters of a connection; dwConnectDuration is in milliseconds.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class WinRasStatistics
	{
		public int dwSize = Marshal.SizeOf(typeof(WinRasStatistics));
		public uint dwBytesXmited;
		public uint dwBytesRcved;
		public uint dwFramesXmited;
		public uint dwFramesRcved;
		public uint dwCrcErr;
		public uint dwTimeoutErr;
		public uint dwAlignmentErr;
		public uint dwHardwareOverrunErr;
		public uint dwFramingErr;
		public uint dwBufferOverrunErr;
		public uint dwCompressionRatioIn;
		public uint dwCompressionRatioOut;
		public uint dwBps;
		public int dwConnectDuration;
	}

	/// <summary>
	/// RASPPPIP of Windows 5.0 and later: the IP projection of a PPP connection.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class RasPppIp
	{
		public int dwSize = Marshal.SizeOf(typeof(RasPppIp));
		public int dwError;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxIpAddress + 1)]
		public string szIpAddress;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxIpAddress + 1)]
		public string szServerIpAddress;
		public int dwOptions;
		public int dwServerOptions;
	}

	/// <summary>
	/// RASENTRY of Windows 4.0 (the fields every later version starts with).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class WinRasEntry
	{
		public int dwSize;
		public RasEntryOptions dwfOptions;
		public int dwCountryID;
		public int dwCountryCode;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxAreaCode + 1)]
		public string szAreaCode;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxPhoneNumber + 1)]
		public string szLocalPhoneNumber;
		public int dwAlternateOffset;
		public WinRasIPAddr ipaddr;
		public WinRasIPAddr ipaddrDns;
		public WinRasIPAddr ipaddrDnsAlt;
		public WinRasIPAddr ipaddrWins;
		public WinRasIPAddr ipaddrWinsAlt;
		public int dwFrameSize;
		public RasPppNetType dwfNetProtocols;
		public FramingProtocol dwFramingProtocol;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.MAX_PATH)]
		public string szScript;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.MAX_PATH)]
		public string szAutodialDll;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.MAX_PATH)]
		public string szAutodialFunc;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxDeviceType + 1)]
		public string szDeviceType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxDeviceName + 1)]
		public string szDeviceName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxPadType + 1)]
		public string szX25PadType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxX25Address + 1)]
		public string szX25Address;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxFacilities + 1)]
		public string szX25Facilities;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxUserData + 1)]
		public string szX25UserData;
		public int dwChannels;
		public int dwReserved1;
		public int dwReserved2;
	}

	/// <summary>
	/// RASENTRY of Windows 4.1: adds multilink and idle settings.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class WinRasEntry401 : WinRasEntry
	{
		public int dwSubEntries;
		public int dwDialMode;
		public int dwDialExtraPercent;
		public int dwDialExtraSampleSeconds;
		public int dwHangUpExtraPercent;
		public int dwHangUpExtraSampleSeconds;
		public int dwIdleDisconnectSeconds;
	}

	/// <summary>
	/// RASENTRY of Windows 5.0: adds the entry type, encryption and custom dial settings.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class WinRasEntry500 : WinRasEntry401
	{
		public EntryType dwType;
		public EncryptionType dwEncryptionType;
		public int dwCustomAuthKey;
		public GUID guidId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.MAX_PATH)]
		public string szCustomDialDll;
		public int dwVpnStrategy;
	}

	/// <summary>
	/// RASENTRY of Windows 5.1: adds the second options, DNS suffix, prerequisite entry and redial.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class WinRasEntry501 : WinRasEntry500
	{
		public RasEntryOptions2 dwfOptions2;
		public int dwfOptions3;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxDnsSuffix)]
		public string szDnsSuffix;
		public int dwTcpWindowSize;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.MAX_PATH)]
		public string szPrerequisitePbk;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxEntryName + 1)]
		public string szPrerequisiteEntry;
		public int dwRedialCount;
		public int dwRedialPause;
	}

	/// <summary>
	/// RASENTRYDLG (tagRASENTRYDLG): the entry property dialog's parameters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct WinTagRasEntry
	{
		public int dwSize;
		public IntPtr hwndOwner;
		public int dwFlags;
		public int xDlg;
		public int yDlg;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxEntryName + 1)]
		public string szEntry;
		public int dwError;
		public IntPtr reserved;
		public IntPtr reserved2;
	}
}

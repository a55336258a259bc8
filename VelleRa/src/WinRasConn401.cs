using System;
using System.Runtime.InteropServices;

namespace VelleRa 
{
	/// <summary>
	/// Contains information about an active RAS connection. 
	/// This structure is used in the <see href="msdn.microsoft.com/en-us/library/windows/desktop/aa377323(v=vs.85).aspx">RasEnumConnections</see> function.
	/// </summary>
	/// <remarks>
	/// <para><b>Note:</b> Applications must be well-behaved. In particular, applications should not rely on the current Remote Access Service (RAS) implementation. 
	/// New protocols will be supported by RAS, and the APIs will be extended. Users should not expect the current behavior to continue. 
	/// For example, if you assume the number of <see cref="WinLanAdapterInfo"/> objects returned will be 1, it is possible that a future version of 
	/// <see cref="LanManager.GetProjectionInfo"/> could return a value different than 1. Such applications will break.</para>
	/// </remarks>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct WinRasConn401
	{
		/// <summary>
		/// The size, in bytes, of the WinRasConn401 structure. Used for version control. 
		/// </summary>
		public int dwSize;
		/// <summary>
		/// The handle on the connection.
		/// </summary>
		public IntPtr hrasconn; 
		/// <summary>
		/// The name of the entry.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxEntryName + 1)]
		public string szEntryName; 
		/// <summary>
		/// The type of device.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxDeviceType + 1)]
		public string szDeviceType;
		/// <summary>
		/// The name of the device.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxDeviceName + 1)]
		public string szDeviceName; 
		/// <summary>
		/// The name of a phone book entry, with a backslash and an optional preceding path, as needed.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szPhonebook;
		/// <summary>
		/// The subentry identifier that can be used in the future to identify the bandwidth sub-component for multilink connections. 
		/// </summary>
		public int dwSubEntry; 
	}
}

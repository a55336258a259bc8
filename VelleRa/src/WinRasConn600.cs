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
	public struct WinRasConn600
	{
		/// <summary>
		/// The size, in bytes, of the RASCONN structure. This member is used for version control.
		/// </summary>
		public int dwSize;
		/// <summary>
		/// The connection handle of the open connection.
		/// </summary>
		public IntPtr hrasconn; 
		/// <summary>
		/// The name of the entry.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxEntryName + 1)]
		public string szEntryName; 
		/// <summary>
		/// The device type.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasDefaults.RAS_MaxDeviceType + 1)]
		public string szDeviceType;
		/// <summary>
		/// The device name.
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
		/// <summary>
		/// The GUID for the phone book entry (the same entry as specified by szEntryName and szPhonebook.
		/// </summary>
		public GUID guidEntry; 
		/// <summary>
		/// Although private and never read here, this field must stay in place: with sequential
		/// layout it fills the slot between guidEntry and luid, so removing or moving it would
		/// shift luid and every later field away from the offsets the native record uses.
		/// </summary>
		private int dwFlags;
		/// <summary>
		/// The locally unique identifier (LUID) for the connection. A value of 0xffff.ffff.ffff.ffff indicates that the LUID is unavailable.
		/// </summary>
		public WinLUID luid; 
		/// <summary>
		/// This private trailing field is never read here, but it still counts toward the marshaled
		/// size of the structure. Dropping it would make the managed layout shorter than the record
		/// the system fills in, so fields are added or removed only at their native positions.
		/// </summary>
		private GUID guidCorrelationId; 
	}
}

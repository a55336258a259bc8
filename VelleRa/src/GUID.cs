/*
 * Sequential marshaling layout of a native GUID: three integer fields, then Data4 as a fixed
 * eight-byte inline array.
 */
using System.Runtime.InteropServices;

namespace VelleRa
{
	#region GUID
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	public struct GUID
	{
		public uint Data1;
		public ushort Data2;
		public ushort Data3;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]                  
		public byte[] Data4;
	}
	#endregion
}

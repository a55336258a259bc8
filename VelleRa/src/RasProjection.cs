namespace VelleRa 
{
	/// <summary>
	/// A member of the WinRasProjectionInfo structure that specifies the network protocol projection type of the specified component. 
	/// </summary>
	/// <remarks>
	/// <para>
	/// Beginning with <see href="msdn.microsoft.com/en-us/library/windows/desktop/bb756920(v=vs.85).aspx">Windows Vista</see>, 
	/// we recommend that applications use Link Layer Topology Discovery (LLTD) instead of this function to obtain information about network components. 
	/// LLTD infrastructure was introduced in <see href="msdn.microsoft.com/en-us/library/windows/desktop/bb756920(v=vs.85).aspx">Windows Vista</see> 
	/// to provide topology network mapping on network adapters and the network path. 
	/// For more information, see <see href="msdn.microsoft.com/en-us/library/windows/desktop/ff568605(v=vs.85).aspx">LLTD layers</see>.
	/// </para>
	/// <para>
	/// <b>Note:</b> Applications must be well-behaved. In particular, applications should not rely on the current Remote Access Service (RAS) implementation. 
	/// New protocols will be supported by RAS, and the APIs will be extended. Users should not expect the current behavior to continue. 
	/// For example, if you assume the number of WinLanAdapterInfo objects returned will be 1, it is possible that a future version 
	/// of <see cref="LanManager.GetProjectionInfo"/> could return a value different than 1. Such applications will break.
	/// </para>
	/// </remarks>
	public enum RasProjection
	{
		/// <summary>
		/// Amb Protocol
		/// </summary>
		RASP_Amb = 0x10000,
		/// <summary>
		/// PPP NBFCP projection
		/// </summary>
		RASP_PppNbf = 0x803f,
		/// <summary>
		/// PPP IPXCP projection
		/// </summary>
		RASP_PppIpx = 0x802b,
		/// <summary>
		/// PPP IPCP projection
		/// </summary>
		RASP_PppIp = 0x8021,
		/// <summary>
		/// PPP CCP Projection
		/// </summary>
		RASP_PppCcp = 0x80fd,
		/// <summary>
		/// PPP LCP Projection
		/// </summary>
		RASP_PppLcp = 0xc021,
		/// <summary>
		/// Slip 
		/// </summary>
		RASP_Slip = 0x20000,
		/// <summary>
		/// RASP_PppIpv6 PPP IPv6 Projection
		/// </summary>
		RASP_PppIpv6 = 0x8057
	}
}

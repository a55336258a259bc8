namespace VelleRa 
{
	/// <summary>
	/// The connection event that you want to be notified of. You can specify one or more events. 
	/// Specify RASCN_All to be notified of all connection events, including events caused by other connections 
	/// and other processes in the system. Use NotifierType to determine the set of fields in the WinRasNotification structure. 
	/// </summary>
	/// <remarks>
	/// <para><b>Note:</b> An application must process notification messages immediately, 
	/// and send <see href="msdn.microsoft.com/en-us/library/windows/desktop/ms649010(v=vs.85).aspx">SendNotifyMessage</see>.
	/// Failure to do this can cause the connection to fail.</para>
	/// </remarks>
	public enum RasNotification: uint
	{
		/// <summary>
		/// A connection has been established for the specified phone book entry.
		/// </summary>
		RASCN_Connection = 1,
		/// <summary>
		/// The connection for the specified phone book entry has been terminated.
		/// </summary>
		RASCN_Disconnection = 2,
		/// <summary>
		/// A new bandwidth sub-component has been added. A bandwidth sub-component is a one of several connections in a multilink connection. 
		/// When a new bandwidth sub-component is added, bandwidth is the amount of data a connection can send or receive in a given amount of time.
		/// </summary>
		RASCN_BandwidthAdded = 4,
		/// <summary>
		/// A new bandwidth sub-component has been removed for the specified entry. A bandwidth sub-component is a one of several connections in a multilink connection. 
		/// When a new bandwidth sub-component is removed, bandwidth is defined as the amount of data a connection can send or receive in a given amount of time.
		/// </summary>
		RASCN_BandwidthRemoved = 8,
		/// <summary>
		/// All connection events: connection, disconnection, bandwidth added and bandwidth removed.
		/// </summary>
		RASCN_All = RASCN_Connection | RASCN_Disconnection | RASCN_BandwidthAdded | RASCN_BandwidthRemoved
	}
}

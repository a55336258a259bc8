namespace VelleRa
{
	/// <summary>
	/// These are Win32 RAS values. The numbers must stay exactly as they are because they are
	/// passed to native calls.
	/// </summary>
	public enum FramingProtocol
	{
		/// <summary>
		/// The PPP framing protocol should be negotiated, using a PPP-capable remote access server.
		/// </summary>
		RASFP_Ppp = 1,

		/// <summary>
		/// The SLIP framing protocol should be negotiated, using a SLIP remote access server.
		/// </summary>
		RASFP_Slip = 2,

		/// <summary>
		/// The Remote Access Services (RAS) framing should be negotiated. This framing is not currently supported on Windows CE.
		/// </summary>
		RASFP_Ras = 4
	}

	public enum EntryType
	{
		/// <summary>
		/// Phone Line
		/// </summary>
		RASET_Phone = 1,

		/// <summary>
		/// Windows NT Virtual Private Networking (VPN) connection.
		/// WindowsCE does not support this type.
		/// </summary>
		RASET_Vpn = 2,

		/// <summary>
		/// Direct connection to another computer.
		/// WindowsCE does not support this type.
		/// </summary>
		RASET_Direct = 3,

		/// <summary>
		/// Internet connection.  On WindowsCE, passing this value 
		/// means the default internet connection, which may differ 
		/// from the default connection used by TAPI-based APIs 
		/// such as lineMakeCall, so it must be used with caution
		/// on WindowsCE
		/// </summary>
		RASET_Internet = 4,

		/// <summary>
		/// Broadband Connection
		/// </summary>
		RASET_Broadband = 5
	}

	public enum EncryptionType
	{
		/// <summary>
		/// ET_none, Microsoft-encrypted authentication (CHAP) or 
		/// Shiva Password Authentication Protocol (SPAP) authentication is not required. 
		/// </summary>
		ET_None,

		/// <summary>
		/// Require encryption. 
		/// With Data Encryption
		/// </summary>
		ET_Require,

		/// <summary>
		/// Require max encryption
		/// </summary>
		ET_RequireMax,

		/// <summary>
		/// ET_optional, Encryption is not required.
		/// </summary>
		ET_Optional
	}

	public enum RasPppNetType
	{
		/// <summary>
		/// NwtBEUI protocol
		/// </summary>
		RASNP_NetBEUI = 1,

		/// <summary>
		/// Internetwork Packet Exchange (IPX) protocol. 
		/// Not currently supported on Windows CE.
		/// </summary>
		RASNP_Ipx = 2,

		/// <summary>
		/// Internet Protocol (IP).
		/// </summary>
		RASNP_Ip = 4
	}

	/// <summary>
	/// String property IDs for the DHCP dial component. The numbers are keys of that interface and
	/// must not be renumbered.
	/// </summary>
	public enum DhcpStrProperty
	{
		PRO_NAME = 1003,	//拔号用户名，仅PRO_CONNECTMODE设置为DHCP_MISC_CONNECT_PPPOE时使用
		PRO_PASSWORD = 1004,	//拔号用户 密码，仅PRO_CONNECTMODE设置为DHCP_MISC_CONNECT_PPPOE时使用
		PRO_PHONENUMBER = 1024,   //拔号服务器号码，仅PRO_CONNECTMODE设置为DHCP_MISC_CONNECT_MSLOGIN时使用
		PRO_SERVER_IP= 1011,  //拔号设备的进入IP（如指定强制拨号，则不允许其它进入获取IP）
		PRO_NETCARDNAME= 1006, //网卡名
		PRO_IP= 1008,   
	}
	/// <summary>
	/// Numeric property IDs for the same component. Units and zero meanings are given in each
	/// comment.
	/// </summary>
	public enum DhcpDwProperty
	{
		PRO_NETCARDCOUNT=1005,
		PRO_NETCARDINDEX= 1007, //设置哪个网卡绑定到本DLL，仅在确认机器上有多个网卡和拔号才需此操作
		PRO_CONNECT_MODE= 1013, 
		PRO_NOFLOW_INTERVAL= 1014,  //无流量自动断开间隔时间，单位：分钟，0表示不自动断开。
		PRO_RETRY_TIMES = 1015,   //连接或断开过程失败后重试次数，为0表示立即退出不进行动作。
		PRO_RETRY_INTERVAL= 1016,  //连接或断开过程失败后，重试前的间隔时间，单位：秒，= 0表示立即重试。
		PRO_ISRETRY_WHEN_DISCONNECTED = 1025		//检查系统是否可以上因特网失败（默认是ping www.baidu.com，检查网络是否联通），然后进行自动拔号。
	}

	/// <summary>
	/// The members are numbered 0 to 4 in declaration order, so inserting a member shifts every
	/// later value.
	/// </summary>
	public enum DhcpState
	{
		UNCONNECTING = 0,
		CONNECTING,
		CONNECTED,
		DISCONNECTING,
		DISCONNECTED
	}
}

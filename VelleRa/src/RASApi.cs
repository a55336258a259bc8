using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VelleRa
{
    /// <summary>
    /// The Windows dialer functions the connection classes call (rasapi32.dll, and rasdlg.dll for
    /// the entry dialog), with the parameters as the Windows API lays them out. Strings follow the
    /// platform's character set (CharSet.Auto).
    /// </summary>
    public static class RasApi
    {
        private const string RasApi32 = "rasapi32.dll";
        private const string RasDlg = "rasdlg.dll";

        #region RasDial / RasHangUp
        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern int RasDial(int lpRasDialExtensions, string lpszPhonebook,
            [In] WinRasDialParams lpRasDialParams, uint dwNotifierType, RasDialCallback lpvNotifier, ref IntPtr lphRasConn);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern int RasDial(int lpRasDialExtensions, string lpszPhonebook,
            [In] WinRasDialParams401 lpRasDialParams, uint dwNotifierType, RasDialCallback lpvNotifier, ref IntPtr lphRasConn);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasHangUp(IntPtr hrasconn);
        #endregion

        #region RasEnumConnections
        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern int RasEnumConnections([In, Out] WinRasConn[] lprasconn, ref int lpcb, ref int lpcConnections);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern int RasEnumConnections([In, Out] WinRasConn400[] lprasconn, ref int lpcb, ref int lpcConnections);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern int RasEnumConnections([In, Out] WinRasConn401[] lprasconn, ref int lpcb, ref int lpcConnections);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern int RasEnumConnections([In, Out] WinRasConn500[] lprasconn, ref int lpcb, ref int lpcConnections);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern int RasEnumConnections([In, Out] WinRasConn501[] lprasconn, ref int lpcb, ref int lpcConnections);
        #endregion

        #region Phone book entries
        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasEnumEntries(string reserved, string lpszPhonebook,
            [In, Out] WinRasEntryName[] lprasentryname, ref int lpcb, out int lpcEntries);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasEnumEntries(string reserved, string lpszPhonebook,
            [In, Out] WinRasEntryName500[] lprasentryname, ref int lpcb, out int lpcEntries);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasGetEntryProperties(string lpszPhonebook, string lpszEntry,
            [In, Out] WinRasEntry lpRasEntry, ref int lpdwEntryInfoSize, int lpbDeviceInfo, int lpdwDeviceInfoSize);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasGetEntryProperties(string lpszPhonebook, string lpszEntry,
            [In, Out] WinRasEntry401 lpRasEntry, ref int lpdwEntryInfoSize, int lpbDeviceInfo, int lpdwDeviceInfoSize);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasGetEntryProperties(string lpszPhonebook, string lpszEntry,
            [In, Out] WinRasEntry500 lpRasEntry, ref int lpdwEntryInfoSize, int lpbDeviceInfo, int lpdwDeviceInfoSize);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasGetEntryProperties(string lpszPhonebook, string lpszEntry,
            [In, Out] WinRasEntry501 lpRasEntry, ref int lpdwEntryInfoSize, int lpbDeviceInfo, int lpdwDeviceInfoSize);

        /// <summary>
        /// lpRasEntry points at a RASENTRY followed by its alternate phone numbers.
        /// </summary>
        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasSetEntryProperties(string lpszPhonebook, string lpszEntry,
            IntPtr lpRasEntry, int dwEntryInfoSize, int lpbDeviceInfo, int dwDeviceInfoSize);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasDeleteEntry(string lpszPhonebook, string lpszEntry);

        /// <summary>
        /// lpInfo points at a RASENTRYDLG (WinTagRasEntry).
        /// </summary>
        [DllImport(RasDlg, CharSet = CharSet.Auto)]
        public static extern bool RasEntryDlg(string lpszPhonebook, string lpszEntry, IntPtr lpInfo);
        #endregion

        #region Connection information
        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasGetConnectionStatistics(IntPtr hRasConn, [In, Out] WinRasStatistics lpStatistics);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasGetProjectionInfo(IntPtr hrasconn, RasProjection rasprojection,
            [In, Out] RasPppIp lpprojection, ref int lpcb);

        [DllImport(RasApi32, CharSet = CharSet.Auto)]
        public static extern uint RasGetErrorString(uint uErrorValue, StringBuilder lpszErrorString, int cBufSize);
        #endregion
    }

    #region Ras Entry flags enumeration
    /// <summary>
    /// The RAS entry properties.
    /// </summary>
    /// <remarks>From RASEO_*</remarks>
    [Flags]
    public enum RasEntryOptions : uint
    {
        /// <summary>
        /// Indicates whether to include country code and area code in the phone number.
        /// </summary>
        RASEO_UseCountryAndAreaCodes = 0x01,
        /// <summary>
        /// Indicates that the entry has a specific IP address.
        /// </summary>
        RASEO_SpecificIpAddr = 0x02,
        /// <summary>
        /// Indicates that the entry has specific name server addresses.
        /// </summary>
        RASEO_SpecificNameServers = 0x04,
        /// <summary>
        /// Indicates that IP header compression is enabled.
        /// </summary>
        RASEO_IpHeaderCompression = 0x08,
        /// <summary>
        /// Indicates that the remote server is used as the default gateway while connected.
        /// </summary>
        RASEO_RemoteDefaultGateway = 0x10,
        /// <summary>
        /// Indicates that Point-to-Point Protocol (PPP) software protocol negotiation extensions are disabled.
        /// </summary>
        RASEO_DisableLcpExtensions = 0x20,
        /// <summary>
        /// Indicates that a terminal window appears before dialing.
        /// </summary>
        RASEO_TerminalBeforeDial = 0x40,
        /// <summary>
        /// Indicates that a terminal window appears after dialing.
        /// </summary>
        RASEO_TerminalAfterDial = 0x80,
        /// <summary>
        /// Indicates that the modem lights are displayed.
        /// </summary>
        RASEO_ModemLights = 0x100,
        /// <summary>
        /// Indicates that software compression is enabled.
        /// </summary>
        RASEO_SwCompression = 0x200,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98:  
        /// Indicates that the entry requires an encrypted password.
        /// </summary>
        RASEO_RequireEncryptedPw = 0x400,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98:  
        /// Indicates that the entry requires a Microsoft Encrypted Password
        ///  (MS-CHAP). This option applies only when the remote access server
        ///  is running Windows NT/Windows 2000 RAS.
        /// </summary>
        RASEO_RequireMsEncryptedPw = 0x800,
        /// <summary>
        /// Indicates that the entry requires data encryption (applies only if 
        /// encryption keys are available).
        /// </summary>
        RASEO_RequireDataEncryption = 0x1000,
        /// <summary>
        /// Indicates that the entry logs on to the network after the connection is made.
        /// </summary>
        RASEO_NetworkLogon = 0x2000,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98:  Indicates that RAS should
        /// negotiate and use the logon credentials of the current user for remote
        /// access. This option applies only if the authentication option is set to
        /// RASEO_Authenticate.
        /// </summary>
        RASEO_UseLogonCredentials = 0x4000,
        /// <summary>
        /// Indicates that when a phone number is dialed, related phone numbers should 
        /// be moved to the top of the list.
        /// </summary>
        RASEO_PromoteAlternates = 0x8000,
        /// <summary>
        /// Indicates that the entry's local files are secured for remote access.
        /// </summary>
        RASEO_SecureLocalFiles = 0x010000,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98:  
        /// Fail to connect if Extensible Authentication Protocol (EAP) is not used.
        /// </summary>
        RASEO_RequireEAP = 0x020000,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98:  
        /// Fail to connect if Password Authentication Protocol (PAP) is not used.
        /// </summary>
        RASEO_RequirePAP = 0x040000,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98:  
        /// Fail to connect if Shiva Password Authentication Protocol (SPAP) is not used.
        /// </summary>
        RASEO_RequireSPAP = 0x080000,
        /// <summary>
        /// Windows 98:  Use custom dial functionality.
        /// </summary>
        RASEO_Custom = 0x100000,
        /// <summary>
        /// Windows 98 / Windows CE:  Preview the phone number before dialing.
        /// </summary>
        RASEO_PreviewPhoneNumber = 0x0200000,
        /// <summary>
        /// Windows 98 / Windows CE:  
        /// Use the dialing settings for all users.
        /// This option is a user preferences option.
        /// </summary>
        RASEO_SharedPhoneNumbers = 0x0800000,
        /// <summary>
        /// Windows 98 / Windows CE:  Preview username and password before dialing.
        /// </summary>
        RASEO_PreviewUserPw = 0x01000000,
        /// <summary>
        /// Windows 98:  Preview domain name before dialing.
        /// This option is a user preferences option.
        /// </summary>
        RASEO_PreviewDomain = 0x02000000,
        /// <summary>
        /// Windows 98:  Show the progress status of the dial up connection during establishment.
        /// </summary>
        RASEO_ShowDialingProgress = 0x04000000,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98:  
        /// Fail to connect if Challenge Handshake Authentication Protocol (CHAP) is not used.
        /// </summary>
        RASEO_RequireCHAP = 0x08000000,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98:  
        /// Fail to connect if Microsoft Challenge Handshake Authentication
        /// Protocol (MS-CHAP) is not used. This option is a security preferences option.
        /// </summary>
        RASEO_RequireMsCHAP = 0x10000000,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98:  
        /// Fail to connect if Microsoft Challenge Handshake Authentication Protocol Version 2.0 (MS-CHAP v2) is not used. 
        /// </summary>
        RASEO_RequireMsCHAP2 = 0x20000000,
        /// <summary>
        ///  Windows NT/Windows 2000 or Windows 98:  
        ///  Fail to connect is the Microsoft Challenge Handshake Authentication Protocol (MS-CHAP) is not used for Windows 95 server types. 
        /// </summary>
        RASEO_RequireW95MSCHAP = 0x40000000,
        /// <summary>
        ///  Windows Vista/XP/2000/98:
        ///  Connect with the specified custom script.
        /// </summary>
        RASEO_CustomScript = 0x80000000,
    }
    #endregion

    #region Ras entry flags enumeration number 2
    /// <summary>
    /// The RAS entry properties number 2.
    /// </summary>
    /// <remarks>From RASEO2_*</remarks>
    [Flags]
    public enum RasEntryOptions2 : uint
    {
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98 
        /// Require file and print sharing with the remote access server.
        /// </summary>
        RASEO2_SecureFileAndPrint = 0x01,
        /// <summary>
        /// Windows NT/Windows 2000 or Windows 98 
        /// Require client for Microsoft Networks with remote access server.
        /// </summary>
        RASEO2_SecureClientForMSNet = 0x02,
        /// <summary>
        /// Do not negotiate multilink for this connection.
        /// </summary>
        RASEO2_DontNegotiateMultilink = 0x04,
        /// <summary>
        /// Do not use domain logon credentials.
        /// </summary>
        RASEO2_DontUseRasCredentials = 0x08,
        /// <summary>
        /// Indicates that a pre-shared key is used for this connection.
        /// </summary>
        RASEO2_UsePreSharedKey = 0x10,
        /// <summary>
        /// Indicates that the entry is an Internet connection.
        /// </summary>
        RASEO2_Internet = 0x20,
        /// <summary>
        ///  Used to disable IP/NetBIOS Layer interface on the connection.
        /// </summary>
        RASEO2_DisableNbtOverIP = 0x40,
        /// <summary>
        /// Indicates that global device settings are used instead of per-entry ones.
        /// </summary>
        RASEO2_UseGlobalDeviceSettings = 0x80,
        /// <summary>
        /// Indicates that the connection is redialed if it drops.
        /// </summary>
        RASEO2_ReconnectIfDropped = 0x0100,
        /// <summary>
        ///  Share phone numbers with other remote access connectoids.
        /// </summary>
        RASEO2_SharePhoneNumbers = 0x0200,
    }
    #endregion

    /// <remarks>From RASDIALFUNC</remarks>
    public delegate void RasDialCallback(uint unMsg, 
            int rasconnstate, int dwError);
}

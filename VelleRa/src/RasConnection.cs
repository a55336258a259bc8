/*
 * Wraps one named Windows RAS phonebook entry: it finds a running connection for that entry, dials
 * and hangs it up through the RasApi wrappers, reads its IP address and statistics, and lists,
 * writes, deletes or shows phonebook entries. A static constructor packs the OS version into one
 * number, and the version-dependent operations compare it against thresholds to choose which
 * struct layout to marshal. The native connection handle and current state are shared fields:
 * CheckConnection fills them from enumeration, Connect fills the handle through RasDial, the dial
 * callback OnDialNotify updates the state and raises events, and InnerHangUp clears both and
 * raises Disconnected. Connect and HangUp take a lock on one private object; the dial callback,
 * Refresh and the property getters do not.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Principal;
using System.Threading;

using VelleRa.Base;

namespace VelleRa
{
	/// <summary>
	/// One instance tracks one entry name; the device name and type are used only when entry
	/// properties are written.
	/// </summary>
	public class RasConnection : IDisposable
	{
		/// <summary>
		/// While no handle is held, active connections are enumerated at most once per this period;
		/// calls in between return false without asking RAS.
		/// </summary>
		static readonly TimeSpan MinRefreshPeriod = new TimeSpan( 0, 0, 5 );
		/// <summary>
		/// Packed OS version shared by all instances and set once by the static constructor.
		/// </summary>
		private static int _iVersion;
		/// <summary>
		/// Time of the last enumeration; it starts at DateTime.MinValue, so the first check after
		/// construction always enumerates.
		/// </summary>
		private DateTime _lastCheckConnTime;
		static RasConnection()
		{
			Version v = Environment.OSVersion.Version;
			// Major*100+Minor, e.g. version 5.1 gives 501 and 6.1 gives 601; the dispatch methods
			// compare it against 400, 401, 500 and 501.
			_iVersion = v.Major * 100 + v.Minor;
		}
		#region 变量
		private string _entryName = string.Empty;
		private string _deviceName = string.Empty;
		private string _deviceType = string.Empty;
		/// <summary>
		/// Native connection handle; IntPtr.Zero means none is held, and the CheckConnection
		/// variants treat any non-zero value as connected without asking RAS again.
		/// </summary>
		private IntPtr _rasHandle = IntPtr.Zero;
		/// <summary>
		/// Written by enumeration, by the dial callback and by hang-up.
		/// </summary>
		private RasConnStatus _currentState = RasConnStatus.RASCS_Disconnected;
		private WinRasStatistics _stats = new WinRasStatistics();
		/// <summary>
		/// Held in a field so the delegate handed to RasDial stays reachable for the object's
		/// lifetime while native code may still call it.
		/// </summary>
		private RasDialCallback _dialNotify;

		public event EventHandler<RasDialNotifyEventArgs> StateChanged;
		public event EventHandler<RasDialNotifyEventArgs> Connected;
		public event EventHandler<RasDialNotifyEventArgs> Disconnected;

		/// <summary>
		/// Lock object for Connect and HangUp; Monitor locks are reentrant, so Connect calling
		/// HangUp inside the lock does not block.
		/// </summary>
		private object _object = new object();
		#endregion ;

		public RasConnection( string entryName, string deviceName, string deviceType )
		{
			_entryName = entryName;
			_deviceName = deviceName;
			_deviceType = deviceType;
			_dialNotify = OnDialNotify;
			// The first check always enumerates, so a connection already running for this entry is
			// adopted here, setting the handle and the Connected state.
			CheckConnection();
		}
		/// <summary>
		/// Hangs up any held handle through Dispose.
		/// </summary>
		~RasConnection()
		{
			Dispose();
		}
		#region Property

		public static int OSVersion
		{
			get { return RasConnection._iVersion; }
		}
		public string EntryName
		{
			get { return _entryName; }
		}
		public string DeviceName
		{
			get { return _deviceName; }
		}
		public string DeviceType
		{
			get { return _deviceType; }
		}
		/// <summary>
		/// Filled by UpdateStats, which runs from Refresh.
		/// </summary>
		public WinRasStatistics Stats
		{
			get { return this._stats; }
		}
		public bool IsConnected
		{
			get
			{
				// Reading this property may enumerate connections, subject to the rate limit, and
				// adopt a handle as a side effect.
				this.CheckConnection();
				return ( RasConnStatus.RASCS_Connected == this._currentState );
			}
		}
		public bool IsConnecting
		{
			get
			{
				// Any state other than Disconnected or Connected counts as in progress, i.e. an
				// intermediate state reported by the dial callback.
				if( _currentState == RasConnStatus.RASCS_Disconnected
					|| _currentState == RasConnStatus.RASCS_Connected )
					return false;
				else
					return true;
			}
		}
		/// <summary>
		/// Returns the cached state only; unlike IsConnected it does not refresh.
		/// </summary>
		public RasConnStatus State
		{
			get
			{
				return this._currentState;
			}
		}
		public string Ip
		{
			get
			{
				string ret = "0.0.0.0";
				RasPppIp ipinfo = new RasPppIp();
				int size = ipinfo.dwSize;
				// Queries the PPP IP projection for the current handle, with the size starting at
				// the struct's own dwSize; the address is then read from the struct the call
				// filled in.
				RasApi.RasGetProjectionInfo( _rasHandle, RasProjection.RASP_PppIp, ipinfo, ref size );
				ret = ipinfo.szIpAddress;
				return ret;
			}
		}

		#endregion;

		#region 私有方法

		/// <summary>
		/// 1.mscorlib.dll调用
		/// </summary>
		private bool CheckConnectionAAA()
		{
			// Once a handle is held, the method returns true without checking whether that
			// connection still exists.
			if( _rasHandle != IntPtr.Zero )
				return true;
			TimeSpan span = DateTime.Now - _lastCheckConnTime;
			// Within 5 seconds of the last enumeration it reports false even if a connection
			// exists.
			if( span <= MinRefreshPeriod )
				return false;
			_lastCheckConnTime = DateTime.Now;
			// A count below 1 ends the check early and leaves the handle zero.
			int connCount = GetActiveConnectionCount();
			if( connCount < 1 )
				return false;

			//预留一个
			++connCount;

			int connSize = Marshal.SizeOf( typeof( WinRasConn ) );

			WinRasConn[] arrActConnections = new WinRasConn[connCount];
			for( int i = 0; i < connCount; i++ )
				arrActConnections[i].dwSize = 0;

			// Buffer size in bytes, e.g. 2 active connections become 3 slots of connSize bytes
			// each; RasEnumConnections writes the real count back through connCount.
			int bufSize = connSize * connCount;
			int ret = RasApi.RasEnumConnections( arrActConnections, ref bufSize, ref connCount );
			if( 0 != ret || connCount < 1 )
				return false;

			for( int i = 0; i < connCount; i++ )
			{
				// Exact, case-sensitive match on the entry name; the first match supplies the
				// handle and the state becomes Connected.
				if( arrActConnections[i].szEntryName != _entryName )
					continue;
				this._currentState = RasConnStatus.RASCS_Connected;
				this._rasHandle = arrActConnections[i].hrasconn;
				return true;
			}

			return false;
		}
		/// <summary>
		/// 2.RAS-DLL.dll调用（4.0-环境）
		/// </summary>
		private bool CheckConnection400()
		{
			// Same steps as CheckConnectionAAA with the WinRasConn400 layout; each slot's dwSize
			// is set to the struct size before the call.
			if( _rasHandle != IntPtr.Zero )
				return true;
			TimeSpan span = DateTime.Now - _lastCheckConnTime;
			if( span <= MinRefreshPeriod )
				return false;
			_lastCheckConnTime = DateTime.Now;
			int connCount = GetActiveConnectionCount();
			if( connCount < 1 )
				return false;

			//预留一个
			++connCount;

			int connSize = Marshal.SizeOf( typeof( WinRasConn400 ) );

			WinRasConn400[] arrActConnections = new WinRasConn400[connCount];
			for( int i = 0; i < connCount; i++ )
				arrActConnections[i].dwSize = connSize;

			int bufSize = connSize * connCount;
			int ret = RasApi.RasEnumConnections( arrActConnections, ref bufSize, ref connCount );
			if( 0 != ret || connCount < 1 )
				return false;

			for( int i = 0; i < connCount; i++ )
			{
				if( arrActConnections[i].szEntryName != _entryName )
					continue;
				this._currentState = RasConnStatus.RASCS_Connected;
				this._rasHandle = arrActConnections[i].hrasconn;
				return true;
			}

			return false;
		}

		/// <summary>
		/// 3.RAS-DLL.dll调用（4.1-环境）
		/// </summary>
		private bool CheckConnection401()
		{
			// Same steps as CheckConnection400 with the WinRasConn401 layout.
			if( _rasHandle != IntPtr.Zero )
				return true;
			TimeSpan span = DateTime.Now - _lastCheckConnTime;
			if( span <= MinRefreshPeriod )
				return false;
			_lastCheckConnTime = DateTime.Now;
			int connCount = GetActiveConnectionCount();
			if( connCount < 1 )
				return false;

			//预留一个
			++connCount;

			int connSize = Marshal.SizeOf( typeof( WinRasConn401 ) );

			WinRasConn401[] arrActConnections = new WinRasConn401[connCount];
			for( int i = 0; i < connCount; i++ )
				arrActConnections[i].dwSize = connSize;

			int bufSize = connSize * connCount;
			int ret = RasApi.RasEnumConnections( arrActConnections, ref bufSize, ref connCount );
			if( 0 != ret || connCount < 1 )
				return false;

			for( int i = 0; i < connCount; i++ )
			{
				if( arrActConnections[i].szEntryName != _entryName )
					continue;
				this._currentState = RasConnStatus.RASCS_Connected;
				this._rasHandle = arrActConnections[i].hrasconn;
				return true;
			}

			return false;
		}

		/// <summary>
		/// 4.RAS-DLL.dll调用（5.0-环境）
		/// </summary>
		private bool CheckConnection500()
		{
			// Same steps as CheckConnection400 with the WinRasConn500 layout.
			if( _rasHandle != IntPtr.Zero )
				return true;
			TimeSpan span = DateTime.Now - _lastCheckConnTime;
			if( span <= MinRefreshPeriod )
				return false;
			_lastCheckConnTime = DateTime.Now;
			int connCount = GetActiveConnectionCount();
			if( connCount < 1 )
				return false;

			//预留一个
			++connCount;

			int connSize = Marshal.SizeOf( typeof( WinRasConn500 ) );

			WinRasConn500[] arrActConnections = new WinRasConn500[connCount];
			for( int i = 0; i < connCount; i++ )
				arrActConnections[i].dwSize = connSize;

			int bufSize = connSize * connCount;
			int ret = RasApi.RasEnumConnections( arrActConnections, ref bufSize, ref connCount );
			if( 0 != ret || connCount < 1 )
				return false;

			for( int i = 0; i < connCount; i++ )
			{
				if( arrActConnections[i].szEntryName != _entryName )
					continue;
				this._currentState = RasConnStatus.RASCS_Connected;
				this._rasHandle = arrActConnections[i].hrasconn;
				return true;
			}

			return false;
		}

		/// <summary>
		/// 5.RAS-DLL.dll调用（5.1-环境）
		/// </summary>
		private bool CheckConnection501()
		{
			// Same steps as CheckConnection400 with the WinRasConn501 layout.
			if( _rasHandle != IntPtr.Zero )
				return true;
			TimeSpan span = DateTime.Now - _lastCheckConnTime;
			if( span <= MinRefreshPeriod )
				return false;
			_lastCheckConnTime = DateTime.Now;
			int connCount = GetActiveConnectionCount();
			if( connCount < 1 )
				return false;
			//预留一个
			++connCount;

			int connSize = Marshal.SizeOf( typeof( WinRasConn501 ) );

			WinRasConn501[] arrActConnections = new WinRasConn501[connCount];
			for( int i = 0; i < connCount; i++ )
				arrActConnections[i].dwSize = connSize;

			int bufSize = connSize * connCount;
			int ret = RasApi.RasEnumConnections( arrActConnections, ref bufSize, ref connCount );
			if( 0 != ret || connCount < 1 )
				return false;

			for( int i = 0; i < connCount; i++ )
			{
				if( arrActConnections[i].szEntryName != _entryName )
					continue;
				this._currentState = RasConnStatus.RASCS_Connected;
				this._rasHandle = arrActConnections[i].hrasconn;
				return true;
			}

			return false;
		}

		/// <summary>
		/// 1.mscorlib.dll调用
		/// </summary>
		private int GetActiveConnectionCountAAA()
		{
			// Gives RasEnumConnections room for one entry only to learn the count; the result is
			// the count the call wrote back, or 0 if it wrote none, whatever its return code.
			int connCount = 0;
			int connSize = Marshal.SizeOf( typeof( WinRasConn ) );

			WinRasConn[] arrActConnections = new WinRasConn[1];
			arrActConnections[0].dwSize = connSize;

			RasApi.RasEnumConnections( arrActConnections, ref connSize, ref connCount );

			return connCount;
		}
		/// <summary>
		/// 2.RAS-DLL.dll调用（4.0-环境）
		/// </summary>
		private int GetActiveConnectionCount400()
		{
			// Same as GetActiveConnectionCountAAA with the WinRasConn400 layout.
			int connCount = 0;
			int connSize = Marshal.SizeOf( typeof( WinRasConn400 ) );

			WinRasConn400[] arrActConnections = new WinRasConn400[1];
			arrActConnections[0].dwSize = connSize;

			RasApi.RasEnumConnections( arrActConnections, ref connSize, ref connCount );

			return connCount;
		}

		/// <summary>
		/// 1.mscorlib.dll调用
		/// </summary>
		private int ConnectAAA( string phoneNumber, string user, string password )
		{
			// Any connection for this entry is hung up first; RasDial gets the stored callback and
			// writes the new handle into _rasHandle, and its return code goes back to Connect.
			this.HangUp();
			int ret = 0;
			WinRasDialParams dialInfo = new WinRasDialParams();
			// Each string gets an explicit trailing '\0' before it is placed in the dial
			// parameters.
			dialInfo.szEntryName = this._entryName + "\0";
			dialInfo.szPhoneNumber = phoneNumber + "\0";
			dialInfo.szUserName = user + "\0";
			dialInfo.szPassword = password + "\0";

			ret = RasApi.RasDial( 0, null, dialInfo, 0, _dialNotify, ref _rasHandle );

			return ret;
		}
		/// <summary>
		/// 2.RAS-DLL.dll调用（4.1-环境）
		/// </summary>
		private int Connect401( string phoneNumber, string user, string password )
		{
			// Same as ConnectAAA with the WinRasDialParams401 layout.
			this.HangUp();
			int ret = 0;
			WinRasDialParams401 dialInfo = new WinRasDialParams401();
			dialInfo.szEntryName = this._entryName + "\0";
			dialInfo.szPhoneNumber = phoneNumber + "\0";
			dialInfo.szUserName = user + "\0";
			dialInfo.szPassword = password + "\0";

			ret = RasApi.RasDial( 0, null, dialInfo, 0, _dialNotify, ref _rasHandle );

			return ret;
		}

		/// <summary>
		/// 1.mscorlib.dll调用(废弃方式)
		/// </summary>
		private static string[] GetAllEntryNamesAAA()
		{
			// Returns an empty array when the call fails, reports no entries, or throws
			// RasException, which is logged.
			string[] arrEntryNames = new string[0];


			int size = Marshal.SizeOf( typeof( WinRasEntryName ) );
			int num = 1;

			try
			{
				// Loop as long as we don't have enough space in the allocated array
				WinRasEntryName[] arrRasEntryName;
				int bufSize;
				uint retval;
				do
				{
					// Starting with room for one entry, each pass reallocates to the count
					// RasEnumEntries wrote into num and retries while it returns 603; only the
					// first element's dwSize is set.
					arrRasEntryName = new WinRasEntryName[num];
					arrRasEntryName[0].dwSize = size;
					bufSize = size * num;

					retval = RasApi.RasEnumEntries( null, null, arrRasEntryName, ref bufSize, out num );
				} while( 603 == retval );
				if( retval == 0 && num > 0 )
				{
					// Names are copied only when the call returned 0 and reported at least one
					// entry.
					arrEntryNames = new string[num];
					for( int idx = 0; idx < num; ++idx )
					{
						arrEntryNames[idx] = arrRasEntryName[idx].szEntryName;
					}
				}
			}
			catch( RasException rasEx )
			{
				BrinovikTrace.Error( rasEx.ToString() );
			}
			return arrEntryNames;
		}

		/// <summary>
		/// 4.RAS-DLL.dll调用（5.0-环境）
		/// </summary>
		private static string[] GetAllEntryNames500()
		{
			// Same as GetAllEntryNamesAAA with the WinRasEntryName500 layout.
			string[] arrEntryNames = new string[0];


			int size = Marshal.SizeOf( typeof( WinRasEntryName500 ) );
			int num = 1;

			try
			{
				// Loop as long as we don't have enough space in the allocated array
				WinRasEntryName500[] arrRasEntryName;
				int bufSize;
				uint retval;
				do
				{
					arrRasEntryName = new WinRasEntryName500[num];
					arrRasEntryName[0].dwSize = size;
					bufSize = size * num;

					retval = RasApi.RasEnumEntries( null, null, arrRasEntryName, ref bufSize, out num );

				} while( 603 == retval );
				if( retval == 0 && num > 0 )
				{
					arrEntryNames = new string[num];
					for( int idx = 0; idx < num; ++idx )
					{
						arrEntryNames[idx] = arrRasEntryName[idx].szEntryName;
					}
				}
			}
			catch( RasException rasEx )
			{
				BrinovikTrace.Error( rasEx.ToString() );
			}
			return arrEntryNames;
		}



		/// <summary>
		/// 1.mscorlib.dll调用(废弃方式)
		/// </summary>
		private WinRasEntry GetEntry()
		{
			// Reads this entry's properties into a new struct sized by its own layout; any
			// non-zero result gives null.
			int sizeEntiry = Marshal.SizeOf( typeof( WinRasEntry ) );
			WinRasEntry oldEntiry = new WinRasEntry();
			oldEntiry.dwSize = sizeEntiry;
			uint retval = RasApi.RasGetEntryProperties( null, this._entryName, oldEntiry, ref sizeEntiry, 0, 0 );
			if( 0 != retval )
				return null;

			return oldEntiry;
		}
		/// <summary>
		/// 3.RAS-DLL.dll调用（4.1-环境）
		/// </summary>
		private WinRasEntry401 GetEntry401()
		{
			// Same as GetEntry with the WinRasEntry401 layout.
			int sizeEntiry = Marshal.SizeOf( typeof( WinRasEntry401 ) );
			WinRasEntry401 oldEntiry = new WinRasEntry401();
			oldEntiry.dwSize = sizeEntiry;
			uint retval = RasApi.RasGetEntryProperties( null, this._entryName, oldEntiry, ref sizeEntiry, 0, 0 );
			if( 0 != retval )
				return null;

			return oldEntiry;
		}
		/// <summary>
		/// 4.RAS-DLL.dll调用（5.0-环境）
		/// </summary>
		private WinRasEntry500 GetEntry500()
		{
			// Same as GetEntry with the WinRasEntry500 layout.
			int sizeEntiry = Marshal.SizeOf( typeof( WinRasEntry500 ) );
			WinRasEntry500 oldEntiry = new WinRasEntry500();
			oldEntiry.dwSize = sizeEntiry;
			uint retval = RasApi.RasGetEntryProperties( null, this._entryName, oldEntiry, ref sizeEntiry, 0, 0 );
			if( 0 != retval )
				return null;

			return oldEntiry;
		}
		/// <summary>
		/// 5.RAS-DLL.dll调用（5.1-环境）
		/// </summary>
		private WinRasEntry501 GetEntry501()
		{
			// Same as GetEntry with the WinRasEntry501 layout.
			int sizeEntiry = Marshal.SizeOf( typeof( WinRasEntry501 ) );
			WinRasEntry501 oldEntiry = new WinRasEntry501();
			oldEntiry.dwSize = sizeEntiry;
			uint retval = RasApi.RasGetEntryProperties( null, this._entryName, oldEntiry, ref sizeEntiry, 0, 0 );
			if( 0 != retval )
				return null;

			return oldEntiry;
		}

		/// <summary>
		/// 1.mscorlib.dll调用(废弃方式)
		/// </summary>
		internal int SetEntry( WinRasEntry entity )
		{
			// The struct is written together with every phonebook entry name in one unmanaged
			// buffer; device type and name are first overwritten from this object's fields.
			int size = Marshal.SizeOf( typeof( WinRasEntry ) );
			entity.dwSize = size;
			entity.szDeviceType = _deviceType;
			entity.szDeviceName = _deviceName;

			string[] arrEntryNames = GetAllEntryNames();
			uint retval = 0;
			IntPtr buffer, tmpBuffer;

			int num = 0;
			foreach( string name in arrEntryNames )
			{
				// Sum of name lengths plus one terminator each, then one final terminator; e.g.
				// names "A1" and "B22" give 3 + 4 + 1 = 8 chars.
				num += name.Length + 1;
			}
			++num;

			// The new array is zero-filled, so the slots skipped by idx and the last slot are the
			// '\0' terminators; for the example it holds "A1\0B22\0\0".
			char[] charArray = new char[num];

			int idx = 0;
			foreach( string name in arrEntryNames )
			{
				char[] nameCharArray = name.ToCharArray();
				Array.Copy( nameCharArray, 0, charArray, idx, nameCharArray.Length );
				idx += nameCharArray.Length + 1;
			}

			// The total size is the struct size plus the name list in bytes. For the example
			// above, with 2-byte chars, that is dwSize + 12.
			int tmpBufferSize = entity.dwSize + num * sizeof( char );
			buffer = Marshal.AllocHGlobal( tmpBufferSize );
			// tmpBuffer holds the marshaled struct alone; buffer receives its bytes at offset 0
			// and the name list at offset dwSize.
			tmpBuffer = Marshal.AllocHGlobal( entity.dwSize );

			try
			{
				// false because tmpBuffer is freshly allocated and holds no earlier structure to
				// free.
				Marshal.StructureToPtr( entity, tmpBuffer, false );

				byte[] tmpByte = new byte[entity.dwSize];
				Marshal.Copy( tmpBuffer, tmpByte, 0, entity.dwSize );
				Marshal.Copy( tmpByte, 0, buffer, entity.dwSize );
				Marshal.Copy( charArray, 0, new IntPtr( buffer.ToInt64() + entity.dwSize ), charArray.Length );

				retval = RasApi.RasSetEntryProperties( null, this._entryName, buffer, tmpBufferSize, 0, 0 );

				// Frees memory the marshaler allocated for the struct's fields inside tmpBuffer,
				// before the raw block itself is released in finally.
				Marshal.DestroyStructure( tmpBuffer, typeof( WinRasEntry ) );
			}
			catch( Exception e )
			{
				BrinovikTrace.Error( e.ToString() );
				retval = 87;// ERROR_INVALID_PARAMETER: the entry was not written
			}
			finally
			{
				// Both blocks are released on every path, including after the catch sets 87.
				Marshal.FreeHGlobal( tmpBuffer );
				Marshal.FreeHGlobal( buffer );
			}

			return (int)retval;
		}
		/// <summary>
		/// 3（废弃）.RAS-DLL.dll调用（4.1-环境）
		/// </summary>
		internal int SetEntry( WinRasEntry401 entity )
		{
			// Below 401 it returns 623 without touching RAS; otherwise the buffer is built exactly
			// as in the WinRasEntry overload.
			if( _iVersion < 401 )
				return 623;//无效的RAS连接:623

			int size = Marshal.SizeOf( typeof( WinRasEntry401 ) );
			entity.dwSize = size;
			entity.szDeviceType = _deviceType;
			entity.szDeviceName = _deviceName;

			string[] arrEntryNames = GetAllEntryNames();
			uint retval = 0;
			IntPtr buffer, tmpBuffer;

			int num = 0;
			foreach( string name in arrEntryNames )
			{
				num += name.Length + 1;
			}
			++num;

			char[] charArray = new char[num];

			int idx = 0;
			foreach( string name in arrEntryNames )
			{
				char[] nameCharArray = name.ToCharArray();
				Array.Copy( nameCharArray, 0, charArray, idx, nameCharArray.Length );
				idx += nameCharArray.Length + 1;
			}

			int tmpBufferSize = entity.dwSize + num * sizeof( char );
			buffer = Marshal.AllocHGlobal( tmpBufferSize );
			tmpBuffer = Marshal.AllocHGlobal( entity.dwSize );

			try
			{
				Marshal.StructureToPtr( entity, tmpBuffer, false );

				byte[] tmpByte = new byte[entity.dwSize];
				Marshal.Copy( tmpBuffer, tmpByte, 0, entity.dwSize );
				Marshal.Copy( tmpByte, 0, buffer, entity.dwSize );
				Marshal.Copy( charArray, 0, new IntPtr( buffer.ToInt64() + entity.dwSize ), charArray.Length );

				retval = RasApi.RasSetEntryProperties( null, this._entryName, buffer, tmpBufferSize, 0, 0 );

				Marshal.DestroyStructure( tmpBuffer, typeof( WinRasEntry401 ) );
			}
			catch( Exception e )
			{
				BrinovikTrace.Error( e.ToString() );
				retval = 87;// ERROR_INVALID_PARAMETER: the entry was not written
			}
			finally
			{
				Marshal.FreeHGlobal( tmpBuffer );
				Marshal.FreeHGlobal( buffer );
			}

			return (int)retval;
		}
		/// <summary>
		/// 4（废弃）.RAS-DLL.dll调用（5.0-环境）
		/// </summary>
		internal int SetEntry( WinRasEntry500 entity )
		{
			// Below 500 it returns 623 without calling RAS; otherwise the buffer is built as in
			// the WinRasEntry overload.
			if( _iVersion < 500 )
				return 623;//无效的RAS连接:623

			int size = Marshal.SizeOf( typeof( WinRasEntry500 ) );
			entity.dwSize = size;
			// This overload ignores _deviceType and takes the device type from the version: below
			// 501 "isdn", otherwise "PPPoE".
			if( _iVersion < 501 )
				entity.szDeviceType = "isdn";
			else
				entity.szDeviceType = "PPPoE";
			entity.szDeviceName = _deviceName;

			string[] arrEntryNames = GetAllEntryNames();
			uint retval = 0;
			IntPtr buffer, tmpBuffer;

			int num = 0;
			foreach( string name in arrEntryNames )
			{
				num += name.Length + 1;
			}
			++num;

			char[] charArray = new char[num];

			int idx = 0;
			foreach( string name in arrEntryNames )
			{
				char[] nameCharArray = name.ToCharArray();
				Array.Copy( nameCharArray, 0, charArray, idx, nameCharArray.Length );
				idx += nameCharArray.Length + 1;
			}

			int tmpBufferSize = entity.dwSize + num * sizeof( char );
			buffer = Marshal.AllocHGlobal( tmpBufferSize );
			tmpBuffer = Marshal.AllocHGlobal( entity.dwSize );

			try
			{
				Marshal.StructureToPtr( entity, tmpBuffer, false );

				byte[] tmpByte = new byte[entity.dwSize];
				Marshal.Copy( tmpBuffer, tmpByte, 0, entity.dwSize );
				Marshal.Copy( tmpByte, 0, buffer, entity.dwSize );
				Marshal.Copy( charArray, 0, new IntPtr( buffer.ToInt64() + entity.dwSize ), charArray.Length );

				retval = RasApi.RasSetEntryProperties( null, this._entryName, buffer, tmpBufferSize, 0, 0 );

				Marshal.DestroyStructure( tmpBuffer, typeof( WinRasEntry500 ) );
			}
			catch( Exception e )
			{
				BrinovikTrace.Error( e.ToString() );
				retval = 87;// ERROR_INVALID_PARAMETER: the entry was not written
			}
			finally
			{
				Marshal.FreeHGlobal( tmpBuffer );
				Marshal.FreeHGlobal( buffer );
			}

			return (int)retval;
		}
		/// <summary>
		/// 5（废弃）.RAS-DLL.dll调用（5.1-环境）
		/// </summary>
		internal int SetEntry( WinRasEntry501 entity )
		{
			// Below 501 it returns 623; otherwise the same as the WinRasEntry overload with the
			// WinRasEntry501 layout.
			if( _iVersion < 501 )
				return 623;//无效的RAS连接:623

			int size = Marshal.SizeOf( typeof( WinRasEntry501 ) );
			entity.dwSize = size;
			entity.szDeviceType = _deviceType;
			entity.szDeviceName = _deviceName;

			string[] arrEntryNames = GetAllEntryNames();
			uint retval = 0;
			IntPtr buffer, tmpBuffer;

			int num = 0;
			foreach( string name in arrEntryNames )
			{
				num += name.Length + 1;
			}
			++num;

			char[] charArray = new char[num];

			int idx = 0;
			foreach( string name in arrEntryNames )
			{
				char[] nameCharArray = name.ToCharArray();
				Array.Copy( nameCharArray, 0, charArray, idx, nameCharArray.Length );
				idx += nameCharArray.Length + 1;
			}

			int tmpBufferSize = entity.dwSize + num * sizeof( char );
			buffer = Marshal.AllocHGlobal( tmpBufferSize );
			tmpBuffer = Marshal.AllocHGlobal( entity.dwSize );

			try
			{
				Marshal.StructureToPtr( entity, tmpBuffer, false );

				byte[] tmpByte = new byte[entity.dwSize];
				Marshal.Copy( tmpBuffer, tmpByte, 0, entity.dwSize );
				Marshal.Copy( tmpByte, 0, buffer, entity.dwSize );
				Marshal.Copy( charArray, 0, new IntPtr( buffer.ToInt64() + entity.dwSize ), charArray.Length );

				retval = RasApi.RasSetEntryProperties( null, this._entryName, buffer, tmpBufferSize, 0, 0 );

				Marshal.DestroyStructure( tmpBuffer, typeof( WinRasEntry501 ) );
			}
			catch( Exception e )
			{
				BrinovikTrace.Error( e.ToString() );
				retval = 87;// ERROR_INVALID_PARAMETER: the entry was not written
			}
			finally
			{
				Marshal.FreeHGlobal( tmpBuffer );
				Marshal.FreeHGlobal( buffer );
			}

			return (int)retval;
		}
		#endregion ;

		#region 公开方法
		/// <summary>
		/// 拨号连接
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <param name="user"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public int Connect( string phoneNumber, string user, string password )
		{
			// 401 and above dial with the WinRasDialParams401 layout, lower versions through
			// ConnectAAA; both hang up first, inside this lock. The result is RasDial's return
			// code, and progress arrives later through OnDialNotify.
			int ret = 0;
			//保证线程不会出现争用
			lock( this._object )
			{
				if( _iVersion >= 401 )
				{
					//4.1-环境
					ret = Connect401( phoneNumber, user, password );
				}
				else
				{
					//旧的那个
					ret = ConnectAAA( phoneNumber, user, password );
				}
			}
			return ret;
		}

		/// <summary>
		/// 刷新连接状态
		/// </summary>
		public void Refresh()
		{
			// Statistics are read only when a handle is held or was just adopted; a failing read
			// hangs up inside UpdateStats.
			if( this.CheckConnection() )
				this.UpdateStats();
		}

		public void HangUp()
		{
			lock( this._object )
			{
				// The state is set to Disconnected first; the check may then adopt a connection
				// found for this entry by name, which is hung up too, even if this object did not
				// dial it.
				_currentState = RasConnStatus.RASCS_Disconnected;
				this.CheckConnection();
				if( IntPtr.Zero != this._rasHandle )
				{
					InnerHangUp();
				}
			}
		}
		
		/// <summary>
		/// 检查RAS状态
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool CheckConnection()
		{
			// Picks the enumeration layout from the packed version, e.g. 601 goes to
			// CheckConnection501, 500 to CheckConnection500, 450 to CheckConnection401, 400 to
			// CheckConnection400, and anything lower to CheckConnectionAAA.
			bool ret = false;
			if( _iVersion >= 501 )
			{
				//5.1-环境
				ret = this.CheckConnection501();
			}
			else if( _iVersion >= 500 )
			{
				//5.0-环境
				ret = this.CheckConnection500();
			}
			else if( _iVersion >= 401 )
			{
				//4.1-环境
				ret = this.CheckConnection401();
			}
			else if( _iVersion >= 400 )
			{
				//4.0-环境
				ret = this.CheckConnection400();
			}
			else
			{
				ret = this.CheckConnectionAAA();
			}
			return ret;
		}

		public void Dispose()
		{
			// Hangs up only when a handle is held; the finalizer also runs this.
			if( IntPtr.Zero != this._rasHandle )
			{
				InnerHangUp();
			}
		}
		#endregion

		#region Static Method
		/// <summary>
		/// 得到所有连接标识
		/// </summary>
		/// <returns></returns>
		public static string[] GetAllEntryNames()
		{
			// 500 and above use the WinRasEntryName500 layout, lower versions GetAllEntryNamesAAA.
			if( _iVersion >= 500 )
			{
				//5.0-环境
				return GetAllEntryNames500();
			}
			else
			{
				//旧的那个
				return GetAllEntryNamesAAA();
			}
		}

		/// <summary>
		/// 删除拨号连接
		/// </summary>
		/// <param name="entryName"></param>
		/// <returns></returns>
		public static bool DeleteEntry( string entryName )
		{
			// True only when RasDeleteEntry returns 0; no version dispatch is involved because
			// only the name is passed.
			uint result = RasApi.RasDeleteEntry( null, entryName );
			return ( 0 == result );
		}

		/// <summary>
		/// 检测是否已经有同名的拨号连接
		/// </summary>
		/// <param name="entryName"></param>
		/// <returns></returns>
		public static bool ExistEntry(string entryName)
		{
			// Exact, case-sensitive comparison against each listed name; false when enumeration
			// yields an empty array, which also happens after an enumeration failure.
			bool has = false;
			string[] arrStrings = GetAllEntryNames();
			foreach( string str in arrStrings )
			{
				if( str == entryName )
				{
					has = true;
					break;
				}
			}
			return has;
		}

		/// <summary>
		/// 显示拨号属性页面
		/// </summary>
		/// <param name="entryName"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static bool ShowEntryDialog( string entryName )
		{
			// Only dwSize is set before the struct is copied to unmanaged memory for RasEntryDlg;
			// any exception is logged and yields false, and the block is always freed.
			bool bOK = false;
			int structSize = Marshal.SizeOf( typeof( WinTagRasEntry ) );
			WinTagRasEntry rasEntryDlg = new WinTagRasEntry();
			rasEntryDlg.dwSize = structSize;
			IntPtr ptRasEntryDlg = Marshal.AllocHGlobal( structSize );
			try
			{
				Marshal.StructureToPtr( rasEntryDlg, ptRasEntryDlg, true );
				bOK = RasApi.RasEntryDlg( null, entryName, ptRasEntryDlg );
			}
			catch( Exception EX )
			{
				BrinovikTrace.Error( EX.ToString() );
			}
			finally
			{
				Marshal.FreeHGlobal( ptRasEntryDlg );
			}
			return bOK;
		}
		#endregion

		#region 处理回调消息
		protected virtual void OnDisconnected( RasDialNotifyEventArgs e )
		{
			// Copying the delegate to a local means a concurrent unsubscribe between the null
			// check and the call cannot leave a null handler to invoke.
			EventHandler<RasDialNotifyEventArgs> handler = this.Disconnected;
			if( null != handler )
				handler( this, e );
		}

		protected virtual void OnStateChange( RasDialNotifyEventArgs e )
		{
			// Same local-copy pattern as OnDisconnected.
			EventHandler<RasDialNotifyEventArgs> handler = this.StateChanged;
			if( null != handler )
				handler( this, e );
		}

		protected virtual void OnConnected( RasDialNotifyEventArgs e )
		{
			// Same local-copy pattern as OnDisconnected.
			EventHandler<RasDialNotifyEventArgs> handler = this.Connected;
			if( null != handler )
				handler( this, e );
		}
		/// <summary>
		/// 获取活动连接个数
		/// </summary>
		/// <returns></returns>
		private int GetActiveConnectionCount()
		{
			// 400 and above count with the WinRasConn400 layout, lower versions through
			// GetActiveConnectionCountAAA.
			int count = 0;
			if( _iVersion >= 400 )
			{
				//4.0-环境
				count = GetActiveConnectionCount400();
			}
			else
			{
				//旧的那个
				count = GetActiveConnectionCountAAA();
			}
			return count;
		}

		private void UpdateStats()
		{
			// Fills _stats for the current handle; any non-zero result is treated as a lost
			// connection and hangs up, which replaces _stats with a new empty instance.
			uint ret = RasApi.RasGetConnectionStatistics( _rasHandle, _stats );
			if( 0 != ret )
			{
				InnerHangUp();
			}
		}

		private static string GetRasConnStateMessage( RasConnStatus state )
		{
			// The message text is looked up in resources by the enum member name, e.g.
			// "RASCS_Connected".
			return ResUtil.GetString( ResEnum.RUCodeBehind, state.ToString().Trim() ).ToString();
				
		}

		/// <summary>
		/// 拨号RAS
		/// </summary>
		/// <param name="unMsg"></param>
		/// <param name="rasconnstate"></param>
		/// <param name="dwError"></param>
		private void OnDialNotify( uint unMsg, int rasconnstate, int dwError )
		{
			// Runs as RasDial's callback; every exception is logged here so none propagates back
			// into the native caller.
			try
			{
				// The raw state number is cast straight to RasConnStatus and stored before the
				// error check.
				this._currentState = (RasConnStatus)rasconnstate;
				string msg = string.Empty;
				if( dwError > 0 )
				{
					//拨号错误(掉线也认为是一种"错误")，此时整个RAS将被挂断
					msg = RasException.CodeToMessage( (uint)dwError );
					RasDialNotifyEventArgs a = new RasDialNotifyEventArgs( this._currentState, dwError, msg );
					// With an error, subscribers first get Disconnected carrying the error code
					// and its message; HangUp then raises Disconnected again with code 0 if a
					// handle is still held.
					this.OnDisconnected( a );
					HangUp();
				}
				else
				{
					msg = RasConnection.GetRasConnStateMessage( _currentState );
					RasDialNotifyEventArgs e = new RasDialNotifyEventArgs( this._currentState, dwError, msg );
					// Without an error, reaching RASCS_Connected raises Connected; any other state
					// raises StateChanged.
					if( this._currentState == RasConnStatus.RASCS_Connected )
					{
						this.OnConnected( e );
					}
					else
					{
						this.OnStateChange( e );
					}
				}
			}
			catch( Exception ex )
			{
				BrinovikTrace.Error( ex.ToString() );
			}
		}

		private void InnerHangUp()
		{
			// The finally block clears the handle, state and statistics even if RasHangUp throws;
			// the Disconnected event after it is raised only when no exception escaped.
			try
			{
				RasApi.RasHangUp( _rasHandle );

				//参考：xWinXPRas.NET
				//挂断后立即删除此连接，会导致RAS无法中断连接（可能对硬盘写操作有风险）
				Thread.Sleep(3000);
			}
			finally
			{
				_rasHandle = IntPtr.Zero;
				//设置全局状态为断开
				_currentState = RasConnStatus.RASCS_Disconnected;
				//重置统计
				_stats = new WinRasStatistics();
			}
			// The state is already Disconnected here, so the event carries that state, error 0 and
			// the Disconnected message.
			string msg = RasConnection.GetRasConnStateMessage( RasConnStatus.RASCS_Disconnected );
			RasDialNotifyEventArgs e = new RasDialNotifyEventArgs( this._currentState, 0, msg );
			OnDisconnected( e );
		}
		#endregion ;
	}//end of class
}//end of namespace

/*
 * Holds the connection details for a proxy: address, port, user name, password and an NTLM domain,
 * plus a flag for skipping the proxy on local connections. Every property only reads or writes its
 * backing field, so no value is checked or defaulted beyond the type's own default.
 */
using System.Web;

namespace VelleRa
{
	public class ProxyInfo
	{
		private string _address;
		/// <summary>
		/// 代理地址
		/// </summary>
		public string Address
		{
			get { return _address; }
			set { _address = value; }
		}
		private string _userName;
		/// <summary>
		/// 代理用户名
		/// </summary>
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private string _password;
		/// <summary>
		/// 代理密码
		/// </summary>
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		private string _domain;
		/// <summary>
		/// NTLM验证的Domain参数
		/// </summary>
		public string Domain
		{
			get { return _domain; }
			set { _domain = value; }
		}
		private int _port;
		/// <summary>
		/// 代理端口
		/// </summary>
		public int Port
		{
			get { return _port; }
			set { _port = value; }
		}
		private bool _proxyBypassOnLocal;
		/// <summary>
		/// 对本地连接不使用代理
		/// </summary>
		public bool ProxyBypassOnLocal
		{
			get { return _proxyBypassOnLocal; }
			set { _proxyBypassOnLocal = value; }
		}
	}
}

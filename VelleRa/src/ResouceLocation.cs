namespace VelleRa
{
	/// <summary>
	/// 下载地址和它的认证信息
	/// </summary>
	public class ResouceLocation
	{
		private string	_url;
		private bool	_authenticate;
		private string	_domain		= string.Empty;
		private string	_userName	= string.Empty;
		private string	_password	= string.Empty;

		/// <summary>
		/// URL (不含用户名和密码)
		/// </summary>
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		/// <summary>
		/// 服务器是否需要验证
		/// </summary>
		public bool Authenticate
		{
			get { return _authenticate; }
			set { _authenticate = value; }
		}

		public string Domain
		{
			get { return _domain; }
			set { _domain = value; }
		}

		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
	}
}

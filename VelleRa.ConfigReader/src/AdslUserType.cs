namespace VelleRa.ConfigReader
{
    /// <summary>
    /// 拨号的用户类型
    /// </summary>
    public class AdslUserType
    {
        /// <summary>
        /// adsl账号
        /// </summary>
        private string _adslAccount ;
        /// <summary>
        /// adsl账号
        /// </summary>
        public string AdslAccount
        {
            // This is a plain holder with no checks. The password is kept exactly as given, and
            // SavePass is only a flag that this class never acts on.
            get { return _adslAccount; }
            set { _adslAccount = value; }
        }
	
        /// <summary>
        /// adsl密码
        /// </summary>
        private string _adslPass ;

        /// <summary>
        /// adsl密码
        /// </summary>
        public string AdslPass
        {
            get { return _adslPass; }
            set { _adslPass = value; }
        }
	

        /// <summary>
        /// 是否保存adsl密码
        /// </summary>
        private bool _savePass ;
        /// <summary>
        /// 是否保存adsl密码
        /// </summary>
        public bool SavePass
        {
            get { return _savePass; }
            set { _savePass = value; }
        }
	

        /// <summary>
        /// 拨号类型
        /// </summary>
        private AccessTypes _dialType ;
        /// <summary>
        /// 拨号类型
        /// </summary>
        public AccessTypes DialType
        {
            // Until it is set, DialType holds default(AccessTypes), which is the enum's zero
            // value.
            get { return _dialType; }
            set { _dialType = value; }
        }
	
      
    }
}

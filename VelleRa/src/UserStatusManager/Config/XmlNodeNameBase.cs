namespace VelleRa.UserStatusManager.Config
{
	/// <summary>
	/// XML 节点名基类。
	/// </summary>
	public abstract class XmlNodeNameBase
	{
        /// <summary>
        /// 根节点
        /// </summary>
        public const string Configuration = "configuration";

        /// <summary>
        /// 用户
        /// </summary>
        public const string User = "user";

        /// <summary>
        /// 用户基本资料
        /// </summary>
        public const string UserBasic = "user-basic";

        /// <summary>
        /// 用户详细资料
        /// </summary>
        public const string UserDetail = "user-detail";

        /// <summary>
        /// 用户状态
        /// </summary>
        public const string Status = "status";
	}
}

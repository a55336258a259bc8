using System;

namespace VelleRa.UserStatusManager.Config
{
	/// <summary>
	/// XML 节点属性名基类。
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
        /// <summary>
        /// 配置文件版本
        /// </summary>
        public const string Version = "version";

        /// <summary>
        /// 名字
        /// </summary>
        public const string Name = "name";

        /// <summary>
        /// 密码
        /// </summary>
        public const string Password = "password";

        /// <summary>
        /// 邮箱
        /// </summary>
        public const string Email = "email";

        /// <summary>
        /// 是否保存密码
        /// </summary>
        public const string SavePsw = "save-psw";

        /// <summary>
        /// 是否自动登陆
        /// </summary>
        public const string AutoLogon = "auto-logon";

		// [用户基本]

        /// <summary>
        /// 真实姓名
        /// </summary>
        public const string RealName = "real-name";

        /// <summary>
        /// 性别
        /// </summary>
        public const string Gender = "gender";

        /// <summary>
        /// 国家
        /// </summary>
        public const string Nationality = "nationality";

        /// <summary>
        /// 省
        /// </summary>
        public const string Province = "province";

        /// <summary>
        /// 密码提问
        /// </summary>
        public const string PasswordQuestion = "password-question";

        /// <summary>
        /// 密码答案
        /// </summary>
        public const string PasswordAnwser = "password-anwser";

        // [用户详细]

        /// <summary>
        /// 身份证号码
        /// </summary>
        public const string IdCardNo = "id-card-no";

        /// <summary>
        /// 邮政通信地址
        /// </summary>
        public const string PostAddress = "post-address";

        /// <summary>
        /// 邮编
        /// </summary>
        public const string Postalcode = "postalcode";

        /// <summary>
        /// 手机号码
        /// </summary>
        public const string MobileNo = "mobile-no";

        /// <summary>
        /// 家庭电话号码
        /// </summary>
        public const string PhoneNo = "phone-no";

        /// <summary>
        /// 出生日期
        /// </summary>
        public const string Birthday = "birthday";

        /// <summary>
        /// MSN 号
        /// </summary>
        public const string Msn = "msn";

        /// <summary>
        /// 个人主页
        /// </summary>
        public const string HomePage = "home-page";

        /// <summary>
        /// QQ 号
        /// </summary>
        public const string Qq = "qq";

        /// <summary>
        /// 职业。
        /// </summary>
        public const string Occupation = "occupation";

        /// <summary>
        /// 学历。
        /// </summary>
        public const string EduDegree = "edu-degree";

        /// <summary>
        /// 兴趣
        /// </summary>
        public const string Topic = "topic";

        /// <summary>
        /// 昵称
        /// </summary>
        public const string NickName = "nick-name";

		// [状态]

        /// <summary>
        /// 上一次成功登录的用户。
        /// </summary>
        public const string LastLogonUser = "last-logon-user";

        /// <summary>
        /// 自动登录的用户
        /// </summary>
        public const string AutoLogonUser = "auto-logon-user";
	}
}

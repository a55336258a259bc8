using System;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
	/// <summary>
	/// 属性节属性名
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// 授权区域 (region)
		/// </summary>
		public const string Region = "region";
		/// <summary>
		/// 软件产商版本类型 (edition-type)
		/// </summary>
		public const string EditionType = "edition-type";
		/// <summary>
		/// 访问接口的版本 (version)
		/// </summary>
		public const string Version = "version";
		/// <summary>
		/// 终端设备号id (endpoint-id)
		/// </summary>
		public const string EndpointId = "endpoint-id";
		/// <summary>
		/// 软件安装渠道 (channel)
		/// </summary>
		public const string Channel = "channel";
		/// <summary>
		/// 昵称 (name)
		/// </summary>
		public const string Name = "name";
		/// <summary>
		/// 登录密码 (password)
		/// </summary>
		public const string Password = "password";
		/// <summary>
		/// 昵称 (nick-name)
		/// </summary>
		public const string NickName = "nick-name";
		/// <summary>
		/// 真实姓名 (real-name)
		/// </summary>
		public const string RealName = "real-name";
		/// <summary>
		/// 性别 (gender)
		/// </summary>
		public const string Gender = "gender";
		/// <summary>
		/// 国籍 (nationality)
		/// </summary>
		public const string Nationality = "nationality";
		/// <summary>
		/// 省份 (province)
		/// </summary>
		public const string Province = "province";
		/// <summary>
		/// 邮箱地址 (email)
		/// </summary>
		public const string Email = "email";
		/// <summary>
		/// 密码验证问题 (password-question)
		/// </summary>
		public const string PasswordQuestion = "password-question";
		/// <summary>
		/// 密码验证问题答案 (password-answer)
		/// </summary>
		public const string PasswordAnswer = "password-answer";
		/// <summary>
		/// 话题 (topic)
		/// </summary>
		public const string Topic = "topic";
		/// <summary>
		/// 身份证号 (id-card-no)
		/// </summary>
		public const string IdCardNo = "id-card-no";
		/// <summary>
		/// 联系地址 (post-address)
		/// </summary>
		public const string PostAddress = "post-address";
		/// <summary>
		/// 邮编 (postalcode)
		/// </summary>
		public const string Postalcode = "postalcode";
		/// <summary>
		/// 移动电话号 (mobile-no)
		/// </summary>
		public const string MobileNo = "mobile-no";
		/// <summary>
		/// 固定电话 (phone-no)
		/// </summary>
		public const string PhoneNo = "phone-no";
		/// <summary>
		/// 生日 (birthday)
		/// </summary>
		public const string Birthday = "birthday";
		/// <summary>
		/// MSN账号 (msn)
		/// </summary>
		public const string Msn = "msn";
		/// <summary>
		/// 个人主页 (home-page)
		/// </summary>
		public const string HomePage = "home-page";
		/// <summary>
		/// QQ号 (qq)
		/// </summary>
		public const string Qq = "qq";
		/// <summary>
		/// 职业 (occupation)
		/// </summary>
		public const string Occupation = "occupation";
		/// <summary>
		/// 文化程度 (edu-degree)
		/// </summary>
		public const string EduDegree = "edu-degree";
		/// <summary>
		/// 验证码值 (value)
		/// </summary>
		public const string Value = "value";

		/// <summary>
		/// Initializes a new instance of the XmlNodeAttrBase class.         
		/// </summary>
		protected XmlNodeAttrBase()
		{
		}
	}
}

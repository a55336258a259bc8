using System;

namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request
{
	/// <summary>
	/// 所有XML元素名称的定义。
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// `request`。
		/// </summary>
		public const string Request = "request";
		/// <summary>
		/// `client`。
		/// </summary>
		public const string Client = "client";
		/// <summary>
		/// `user-account`。
		/// </summary>
		public const string UserAccount = "user-account";
		
		/// <summary>
		/// 构造<see cref="XmlNodeNameBase" />对象。
		/// </summary>
		protected XmlNodeNameBase()
		{
		}
	}
	
	/// <summary>
	/// 所有XML属性名称的定义。
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// `region`。
		/// </summary>
		public const string Region = "region";
		/// <summary>
		/// `edition-type`。
		/// </summary>
		public const string EditionType = "edition-type";
		/// <summary>
		/// `version`。
		/// </summary>
		public const string Version = "version";
		/// <summary>
		/// `endpoint-id`。
		/// </summary>
		public const string EndpointId = "endpoint-id";
		
		/// <summary>
		/// `nick-name`。
		/// </summary>
		public const string NickName = "nick-name";
		/// <summary>
		/// `real-name`。
		/// </summary>
		public const string RealName = "real-name";
		/// <summary>
		/// `gender`。
		/// </summary>
		public const string Gender = "gender";
		/// <summary>
		/// `nationality`。
		/// </summary>
		public const string Nationality = "nationality";
		/// <summary>
		/// `province`。
		/// </summary>
		public const string Province = "province";
		/// <summary>
		/// `email`。
		/// </summary>
		public const string Email = "email";
		/// <summary>
		/// `topic`。
		/// </summary>
		public const string Topic = "topic";
		/// <summary>
		/// `id-card-no`。
		/// </summary>
		public const string IdCardNo = "id-card-no";
		/// <summary>
		/// `post-address`。
		/// </summary>
		public const string PostAddress = "post-address";
		/// <summary>
		/// `postalcode`。
		/// </summary>
		public const string Postalcode = "postalcode";
		/// <summary>
		/// `mobile-no`。
		/// </summary>
		public const string MobileNo = "mobile-no";
		/// <summary>
		/// `phone-no`。
		/// </summary>
		public const string PhoneNo = "phone-no";
		/// <summary>
		/// `birthday`。
		/// </summary>
		public const string Birthday = "birthday";
		/// <summary>
		/// `msn`。
		/// </summary>
		public const string Msn = "msn";
		/// <summary>
		/// `home-page`。
		/// </summary>
		public const string HomePage = "home-page";
		/// <summary>
		/// `qq`。
		/// </summary>
		public const string Qq = "qq";
		/// <summary>
		/// `occupation`。
		/// </summary>
		public const string Occupation = "occupation";
		/// <summary>
		/// `edu-degree`。
		/// </summary>
		public const string EduDegree = "edu-degree";
		
		/// <summary>
		/// 构造<see cref="XmlNodeAttrBase" />对象。
		/// </summary>
		protected XmlNodeAttrBase()
		{
		}
	}
}

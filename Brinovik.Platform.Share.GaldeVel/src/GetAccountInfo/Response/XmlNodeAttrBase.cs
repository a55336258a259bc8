namespace Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Response
{
	/// <summary>
	/// Names to identify attributes when load attributes from xml files.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		public const string Code = "code";
		public const string Id = "id";
		public const string Name = "name";
		public const string NickName = "nick-name";
		public const string RealName = "real-name";
		public const string Gender = "gender";
		public const string Nationality = "nationality";
		public const string Province = "province";
		public const string Email = "email";
		public const string PasswordQuestion = "password-question";
		public const string Topic = "topic";
		public const string IdCardNo = "id-card-no";
		public const string PostAddress = "post-address";
		public const string Postalcode = "postalcode";
		public const string MobileNo = "mobile-no";
		public const string PhoneNo = "phone-no";
		public const string Birthday = "birthday";
		public const string Msn = "msn";
		public const string HomePage = "home-page";
		public const string Qq = "qq";
		public const string Occupation = "occupation";
		public const string EduDegree = "edu-degree";
		public const string Version = "version";
	}
}

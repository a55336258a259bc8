namespace Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword.Request
{
	/// <summary>
	/// Names to identify attributes when load attributes from xml files.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		public const string Name = "name";
		public const string PasswordQuestion = "password-question";
		public const string PasswordAnswer = "password-answer";
	}
}

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Response
{
	/// <summary>
	/// <para>A constant data table class of static string for XML attribute name.</para>
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// <para>Attr: code</para>
		/// </summary>
		public const string Code = "code";
	}
}

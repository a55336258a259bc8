namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Response
{
	/// <summary>
	/// <para>A constant data table class of static string for XML node name.</para>
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// <para>TagName: result</para>
		/// </summary>
		public const string Result = "result";
	}
}

namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Request
{
	/// <summary>
	/// <para>A constant data table class of static string for XML node name.</para>
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// <para>TagName: request</para>
		/// </summary>
		public const string Request = "request";
		/// <summary>
		/// <para>TagName: client</para>
		/// </summary>
		public const string Client = "client";
	}
}

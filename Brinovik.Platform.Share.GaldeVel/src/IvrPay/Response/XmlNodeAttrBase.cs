namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Response
{
	/// <summary>
	/// Names to identify attributes when load attributes from xml files.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		public const string Code = "code";
		public const string SeqNo = "seq-no";
		public const string Price = "price";
	}
}

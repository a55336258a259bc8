#region Using directives
using System;
#endregion

namespace VelleRa.GaldeVel.Channel
{
	/// <summary>
	/// XmlNodeAttr
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// id
		/// </summary>
		public const string Id = "id";

		/// <summary>
		/// text
		/// </summary>
		public const string Text = "text";

		/// <summary>
		/// tip
		/// </summary>
		public const string Tip = "tip";

		/// <summary>
		/// target-url
		/// </summary>
		public const string TargetUrl = "target-url";

		/// <summary>
		/// or-image
		/// </summary>
		public const string OrImage = "or-image";

		/// <summary>
		/// mo-image
		/// </summary>
		public const string MoImage = "mo-image";

		/// <summary>
		/// selected-image
		/// </summary>
		public const string SelectedImage = "selected-image";

		/// <summary>
		/// if-force-seq
		/// </summary>
		public const string IfForceSeq = "if-force-seq";

		/// <summary>
		/// if-force-display
		/// </summary>
		public const string IfForceDisplay = "if-force-display";

		/// <summary>
		/// Constructor
		/// </summary>
		protected XmlNodeAttrBase()
		{}
	}

	/// <summary>
	/// XmlNodeAttr
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public XmlNodeAttr()
		{}
	}
}

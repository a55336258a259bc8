using System;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{

	/// <summary>
	/// This is the base class for <see cref="XmlNodeAttr" />.
	/// Define all attribute names here.
	/// The behavior of <see cref="XmlNodeAttr" /> will never be changed even if the definition of <see cref="XmlNodeAttrBase" />
	/// is changed.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{

		/// <summary>
		/// The XML attribute name for 'code' in 'result' node.
		/// </summary>
		public const string Code = "code";

		/// <summary>
		/// The XML attribute name for 'type' in 'function' node.
		/// </summary>
		public const string Type = "type";

		/// <summary>
		/// The XML attribute name for 'version' in 'function' node.
		/// </summary>
		public const string Version = "version";

		/// <summary>
		/// The XML attribute name for 'uri' in 'function' node.
		/// </summary>
		public const string Uri = "uri";

		/// <summary>
		/// The XML attribute name for 'seq-no' in 'item' node.
		/// </summary>
		public const string SeqNo = "seq-no";

	}

	/// <summary>
	/// This class holds the XML attribute names.
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
	}


} // Brinovik.Platform.Share.GaldeVel.GetFunctions.Response

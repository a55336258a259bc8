using System;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword.Response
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

	}

	/// <summary>
	/// This class holds the XML attribute names.
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
	}


} // Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword.Response

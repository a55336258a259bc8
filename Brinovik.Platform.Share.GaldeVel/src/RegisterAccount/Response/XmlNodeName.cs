using System;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response
{

	/// <summary>
	/// This is the base class for <see cref="XmlNodeName" />.
	/// Define all node names here.
	/// The behavior of <see cref="XmlNodeName" /> will never be changed even if the definition of <see cref="XmlNodeNameBase" />
	/// is changed.
	/// </summary>
	public abstract class XmlNodeNameBase
	{

		/// <summary>
		/// The XML node name for 'result' node.
		/// </summary>
		public const string Result = "result";

		/// <summary>
		/// The XML node name for 'user-account' node.
		/// </summary>
		public const string UserAccount = "user-account";

	}

	/// <summary>
	/// This class holds the XML node names.
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
	}


} // Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response

#pragma warning disable 1591

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	using Kumaraji.Xml.Stxd;
	
	/// <summary>
	///user-account
	/// </summary>
	[Serializable()]
	public class UserAccount : UserAccountBase
	{
		#region Constructors
		/// <summary>
		/// Unlike Request, this leaves Document and Parent null. RequestBase creates accounts with
		/// the two-argument form, passing its document and itself as parent.
		/// </summary>
		public UserAccount() : base()
		{
		}

		/// <summary>
		/// Constructor with one argument, XmlDocument.
		/// </summary>
		/// <param name="document">XmlDocument object.</param>
		public UserAccount(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Constructor with two arguments, XmlDocument and parent node.
		/// </summary>
		/// <param name="document">XmlDocument object.</param>
		/// <param name="parent">Parent XmlNode object</param>
		public UserAccount(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
	
}

using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
    /// 已登录用户账号
	/// </summary>	
	[Serializable()]
	public class UserIdentity : UserIdentityBase
	{
		#region Constructor
		/// <summary>
		/// Create new instance of this class with no reference to document or
		/// normal System.Xml.XmlDocument object.
		/// </summary>
		public UserIdentity() : base()
		{
		}
		/// <summary>
		/// Create new instance of this class associated to the specified document.
		/// </summary>
		/// <param name="document">Source document that own these members.</param>
		public UserIdentity(IXmlDocument document) : base(document)
		{
		}
		/// <summary>
		/// Create new instance of this class associated to the specified document and parent node.
		/// </summary>
		/// <param name="document">Source document that own this members.</param>
		/// <param name="parent">Owner parent of this members.</param>
		public UserIdentity(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
}

using System;
using Kumaraji.Xml.Stxd;
namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	#region CooperatePlatforms
	/// <summary>
	/// Concrete type over CooperatePlatformsBase; it adds only constructors that pass the document
	/// and parent through.
	/// </summary>
	[Serializable]
	public class CooperatePlatforms : CooperatePlatformsBase
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public CooperatePlatforms()
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		public CooperatePlatforms(IXmlDocument document)
			: base(document)
		{
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">文档节点</param>
		/// <param name="parent">父级节点</param>
		public CooperatePlatforms(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}

	#endregion CooperatePlatforms
}

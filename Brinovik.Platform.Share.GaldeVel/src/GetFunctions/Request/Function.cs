using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
	/// <summary>
	/// <code>&lt;function&gt;</code>元素对应的对象。
	/// </summary>
	[Serializable]
	public class Function : FunctionBase
	{
		#region Constructor
		/// <summary>
		/// 构造<code>Function</code>对象。
		/// </summary>
		public Function() : base()
		{
		}
		
		/// <summary>
		/// 构造<code>Function</code>对象。
		/// </summary>
		/// <param name="document">当前节点所属的XML文档对象。</param>
		public Function(
			IXmlDocument document) : base(document)
		{
		}
		
		/// <summary>
		/// 构造<code>Function</code>对象。
		/// </summary>
		/// <param name="document">当前节点所属的XML文档对象。</param>
		/// <param name="parent">当前节点的父节点。如果没有父节点，则为空（NULL）。</param>
		public Function(
			IXmlDocument document,
			IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
}

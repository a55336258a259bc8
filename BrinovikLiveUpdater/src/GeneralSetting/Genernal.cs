using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting
{
	//Component namespace XmlNamespace
	//Type GeneralSetting
	/// <summary>
	/// 系统设置实体
	/// </summary>
	/// <remarks>
	/// 提示：覆盖OnAfterParse可完成解析后的中间操作<br/>
	/// 可在覆盖函数中使用context参数来解析产生的参数节点<br/>
	/// 可在OnReadChildNode中进行节点项分离<br/>
	/// 禁止：请勿在这里放置非解析本类的父类相关的方法，非本类操作没有任何意义；所有公共的属性或方法必须清楚描述功能<br/>
	/// </remarks>
	[System.Serializable]
	public class Genernal : GenernalBase
	{
		/// <summary>
		/// 初始化一个<see cref="Genernal"/>类的新实例。
		/// </summary>
		public Genernal() { }

		//载入数据文档
		/// <summary>
		/// 初始化一个<see cref="Genernal"/>类的新实例。
		/// </summary>
		/// <param name="document">The document.</param>
		public Genernal(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }


		/// <summary>
		/// 初始化一个<see cref="Genernal"/>类的新实例。
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		public Genernal(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }
	}

}

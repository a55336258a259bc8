using System;
using Kumaraji.Xml.Stxd;
using System.Xml;

namespace SolsaVio.Xml
{
	#region ThemeSchema
//------------------------------------------------------------------
//	Stxd Code Generating Tool 
//
//	Please add your own feature by partial-class etc.
//------------------------------------------------------------------

	#region ThemeSchema
	/// <summary>
	/// ThemeSchema class.
	/// </summary>
	/// <remarks>
	/// Auto generated code.(Generated date : 2006/06/23 02:49:20)
	/// </remarks>	
	[Serializable]
	public class ThemeSchema : ThemeSchemaBase
	{
		#region Constructor
		/// <summary>
		/// 配置用コンストラクタ．
		/// </summary>
		public ThemeSchema() : base() { }
		
		/// <summary>
		/// Document を指定してインスタンスを初期化します．
		/// </summary>
		/// <param name="document">Document オブジェクトです．</param>
		public ThemeSchema(IXmlDocument document) : base(document) { }
		
		/// <summary>
		/// Document, Parent を指定してインスタンスを初期化します．
		/// </summary>
		/// <param name="document">Document オブジェクトです．</param>
		/// <param name="parent">親 XmlNode オブジェクトです．</param>
		public ThemeSchema(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
		#endregion
		#region Methods
		#endregion
	#endregion
	#endregion
	//-----------------------------------------------
	//	End of generated class.
	//-----------------------------------------------

}}

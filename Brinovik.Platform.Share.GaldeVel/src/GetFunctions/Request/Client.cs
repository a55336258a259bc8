/*
 * Declares a list of Function items behind an abstract base, and a concrete Client that forwards
 * its constructors to ClientBase.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
	/// <summary>
	/// Function コレクションの抽象基本クラスです。
	/// </summary>
	[Serializable]
	public abstract class FunctionCollectionBase : System.Collections.Generic.List<Function>
	{
		protected FunctionCollectionBase(){}
	}

	/// <summary>
	/// Function コレクション
	/// </summary>
	[Serializable]
	public class FunctionCollection : FunctionCollectionBase
	{
		public FunctionCollection(){}
	}

	/// <summary>
	/// client
	/// </summary>
	[Serializable]
	public class Client : ClientBase
	{
		/// <summary>
		/// Constructor arguments go straight to ClientBase, and this class adds no state.
		/// </summary>
		public Client(){}
		public Client(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document){}
		public Client(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent){}
	}
}

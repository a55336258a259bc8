using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
	/// <summary>
	/// Base の基底クラスです。
	/// </summary>
	[Serializable]
	public class Base :
		BaseBase
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public Base()
		{
		}


		/// <summary>
		/// Creates a new instance with default parent.
		/// </summary>
		/// <param name="document"><see cref="IXmlDocument" /> holds this node.</param>
		public Base( IXmlDocument document ) :
			base( document )
		{
		}


		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="document"><see cref="IXmlDocument" /> holds this node.</param>
		/// <param name="parent"><see cref="IXmlNode" /> holds this node.</param>
		public Base( IXmlDocument document, IXmlNode parent ) :
			base( document, parent )
		{
		}
	}
}

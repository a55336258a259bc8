using System;
using Kumaraji.Xml.Stxd;


namespace SolsaVio.Xml
{
	/// <summary>
	/// Concrete type for the "instance" element. It adds no members, so it behaves exactly as
	/// InstanceBase.
	/// </summary>
	[Serializable]
	public class Instance : InstanceBase
	{	
	    #region ¹¹Ôìº¯Êý
	
		/// <summary>
		/// ³õÊ¼»¯ Instance Àà¡£
		/// </summary>
		public Instance(){}

		/// <summary>
		/// ³õÊ¼»¯ Instance Àà¡£
		/// </summary>
		public Instance(IXmlDocument document) : base(document){}

		/// <summary>
		/// ³õÊ¼»¯ Instance Àà¡£
		/// </summary>
		public Instance(IXmlDocument document, IXmlNode parent) : base(document, parent){}

		#endregion
	}
}

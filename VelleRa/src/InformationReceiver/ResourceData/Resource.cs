using System;
using System.Xml.Serialization;

using Kumaraji.Xml.Serialization;
using Kumaraji.Xml.Stxd;

#pragma warning disable


namespace VelleRa.InformationReceiver.ResourceData
{
	/// <summary>
	/// Resource
	/// </summary>
	[Serializable]
	public class Resource : ResourceBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public Resource()
			:
			base()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public Resource(IXmlDocument document)
			:
			base(document)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public Resource(IXmlDocument document, IXmlNode parent)
			:
			base(document, parent)
		{
		}
	}
}

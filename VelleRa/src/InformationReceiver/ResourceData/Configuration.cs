/*
 * Concrete configuration node whose constructors forward to ConfigurationBase; the parameterless
 * one makes the object its own owner document.
 */
using System;
using System.Xml;

namespace VelleRa.InformationReceiver.ResourceData
{
	/// <summary>
	/// Represents <![CDATA[<configuration>]]> node.
	/// </summary>
	[Serializable]
	public class Configuration		: ConfigurationBase
	{
		public Configuration()
		{
		}
		public Configuration(Kumaraji.Xml.Stxd.IXmlDocument document)
			: base(document)
		{
		}
		public Configuration(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}

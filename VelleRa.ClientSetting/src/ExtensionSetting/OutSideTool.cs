/*
 * Concrete OutSideTool whose constructors only pass an optional document and parent to
 * OutSideToolBase.
 */
using Kumaraji.Xml.Stxd;
using System;

namespace VelleRa.ExtensionSetting
{
	[Serializable]
	public class OutSideTool : OutSideToolBase
	{
		public OutSideTool()
		{ }

		public OutSideTool(IXmlDocument document) : base(document) { }

		public OutSideTool(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
	}
}

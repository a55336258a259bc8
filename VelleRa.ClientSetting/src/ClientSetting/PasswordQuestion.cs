using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
	[Serializable()]
	public class PasswordQuestion : PasswordQuestionBase
	{
		/// <summary>
		/// Empty constructor. This is used when parsing xml nodes.
		/// </summary>
		public PasswordQuestion() { }
		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public PasswordQuestion(IXmlDocument document) : base(document) { }
		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public PasswordQuestion(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
	}
}

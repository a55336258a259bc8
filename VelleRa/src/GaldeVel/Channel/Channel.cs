using System;
using System.Xml;

namespace VelleRa.GaldeVel.Channel
{
	/// <summary>
	/// Concrete &lt;channel&gt; node over ChannelBase. The parameterless constructor leaves
	/// Document and Parent null, because ChannelBase sets neither.
	/// </summary>
	[Serializable]
	public class Channel
		: ChannelBase
	{
		/// <summary>
		/// Initializes a new instance of the Channel class.
		/// </summary>
			public Channel()
		{
		}
		/// <summary>
		/// Initializes a new instance of the Channel class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public Channel(Kumaraji.Xml.Stxd.IXmlDocument document)
			: base(document)
		{
		}
		/// <summary>
		/// Initializes a new instance of the Channel class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public Channel(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}

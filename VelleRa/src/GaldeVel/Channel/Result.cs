using System;
using System.Xml;

namespace VelleRa.GaldeVel.Channel
{
	/// <summary>
	/// Concrete &lt;result&gt; node with one optional &lt;channel&gt; child. The parameterless
	/// constructor runs ResultBase(), so the instance is its own owner document.
	/// </summary>
	[Serializable]
	public class Result
		: ResultBase
	{
		/// <summary>
		/// Initializes a new instance of the Result class.
		/// </summary>
		public Result()
		{
		}
		/// <summary>
		/// Initializes a new instance of the Result class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public Result(Kumaraji.Xml.Stxd.IXmlDocument document)
			: base(document)
		{
		}
		/// <summary>
		/// Initializes a new instance of the Result class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public Result(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}

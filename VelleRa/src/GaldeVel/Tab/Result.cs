using System;
using System.Xml;

namespace VelleRa.GaldeVel.Tab
{
	/// <summary>
	/// Each constructor only forwards its arguments to ResultBase. This class adds no members of
	/// its own.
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

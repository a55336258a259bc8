#region Using directives
using System;
#endregion

namespace VelleRa.GaldeVel.Channel
{
	/// <summary>
	/// XmlNodeName
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// result
		/// </summary>
		public const string Result = "result";

		/// <summary>
		/// Constructor
		/// </summary>
		protected XmlNodeNameBase()
		{}

		/// <summary>
		/// channel
		/// </summary>
		public const string Channel = "channel";
	}

	/// <summary>
	/// XmlNodeName
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public XmlNodeName()
		{}
	}
}

using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GaldeVel.Tool
{
	/// <summary>
	/// Result 的實作類別.
	/// </summary>
	[Serializable]
	public class Result : ResultBase
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public Result()
		{}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Result(IXmlDocument document) : base(document)
		{}

		/// <summary>
		/// Constructor
		/// </summary>
		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{}

		#endregion 
	}
}

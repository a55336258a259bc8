using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Response
{

	/// <summary>
	/// CAUTION: This source code was automatically generated using the STXD C# Class Generator.
	/// Please do not edit this source code manually, or your changes might be lost.
	/// If you need to change Result class, modify the ResultBase class instead.
	/// </summary>
	[Serializable]
	public class Result : ResultBase
	{

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Result()
		{
		}

		/// <summary>
		/// Used for internal processing. DO NOT call this constructor by yourself.
		/// </summary>
		public Result(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Used for internal processing. DO NOT call this constructor by yourself.
		/// </summary>
		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}

	}


} // Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Response

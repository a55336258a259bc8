using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response
{

	/// <summary>
	/// CAUTION: This source code was automatically generated using the STXD C# Class Generator.
	/// Please do not edit this source code manually, or your changes might be lost.
	/// If you need to change UserAccount class, modify the UserAccountBase class instead.
	/// </summary>
	[Serializable]
	public class UserAccount : UserAccountBase
	{

		/// <summary>
		/// Default constructor.
		/// </summary>
		public UserAccount()
		{
		}

		/// <summary>
		/// Used for internal processing. DO NOT call this constructor by yourself.
		/// </summary>
		public UserAccount(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Used for internal processing. DO NOT call this constructor by yourself.
		/// </summary>
		public UserAccount(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}

	}


} // Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response

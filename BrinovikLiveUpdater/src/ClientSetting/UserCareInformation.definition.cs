using System;
using System.Xml;
using System.Xml.Serialization;

using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.ClientSetting // UserCareInformation:user-care-information
{
	/// <summary>
	/// A value type object of the complex <c>basicType</c> XSD type defined in <see cref="Kumaraji.Xml.Stxd.StxdSerializer" /> module.
	/// </summary>
	/// <remarks>
	/// The complex basicType XSD type is used by:
	/// <list type="">
	/// <item>Brinovik.LiveUpdater.ClientSetting.UserCareInformation (user-care-information)</item>
	/// </list>
	/// </remarks>
	[Serializable()]
	public class UserCareInformation : UserCareInformationBase
		{
			#region Constructors

			/// <summary>
			/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.UserCareInformation</c> class.
			/// </summary>
			public UserCareInformation() : base()
				{ }

			/// <summary>
			/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.UserCareInformation</c> class.
			/// </summary>
			/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.ClientSetting.UserCareInformationBase.Document" />. Must be a same instance with a root node instance you use.</param>
			public UserCareInformation(IXmlDocument document) : base(document)
				{ }

			/// <summary>
			/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.UserCareInformation</c> class.
			/// </summary>
			/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.ClientSetting.UserCareInformationBase.Document" />. Must be a same instance with a root node instance you use.</param>
			/// <param name="parent">A value to set the <see cref="Brinovik.LiveUpdater.ClientSetting.UserCareInformationBase.Parent" />.</param>
			public UserCareInformation(IXmlDocument document, IXmlNode parent) : base(document, parent)
				{ }
			#endregion
		}
}

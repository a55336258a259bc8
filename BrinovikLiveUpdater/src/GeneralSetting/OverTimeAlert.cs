using System;
using System.Xml;
using System.Xml.Serialization;

using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting // OverTimeAlert:over-time-alert
{
	/// <summary>
	/// A value type object of the complex <c>basicType</c> XSD type defined in <see cref="Kumaraji.Xml.Stxd.StxdSerializer" /> module.
	/// </summary>
	/// <remarks>
	/// The complex basicType XSD type is used by:
	/// <list type="">
	/// <item>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert (over-time-alert)</item>
	/// </list>
	/// </remarks>
	[Serializable()]
	public class OverTimeAlert : OverTimeAlertBase
		{
			#region Constructors

			/// <summary>
			/// Creates a new instance of <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert</c> class.
			/// </summary>
			public OverTimeAlert() : base()
				{ }

			/// <summary>
			/// Creates a new instance of <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert</c> class.
			/// </summary>
			/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.GeneralSetting.OverTimeAlertBase.Document" />. Must be a same instance with a root node instance you use.</param>
			public OverTimeAlert(IXmlDocument document) : base(document)
				{ }

			/// <summary>
			/// Creates a new instance of <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert</c> class.
			/// </summary>
			/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.GeneralSetting.OverTimeAlertBase.Document" />. Must be a same instance with a root node instance you use.</param>
			/// <param name="parent">A value to set the <see cref="Brinovik.LiveUpdater.GeneralSetting.OverTimeAlertBase.Parent" />.</param>
			public OverTimeAlert(IXmlDocument document, IXmlNode parent) : base(document, parent)
				{ }
			#endregion
		}
}

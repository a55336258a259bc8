using System;

using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// Represents the &lt;over-time-alert&gt; element.
	/// </summary>
	[Serializable]
	public class OverTimeAlert : OverTimeAlertBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="OverTimeAlert"/>.
		/// </summary>
		public OverTimeAlert()
		{ }

		/// <summary>
		/// Initializes a new instance of <see cref="OverTimeAlert"/>.
		/// </summary>
		/// <param name="document">The <see cref="IXmlDocument"/> that this element nodes to.</param>
		public OverTimeAlert(IXmlDocument document) : 
			base( document )
		{ }

		/// <summary>
		/// Initializes a new instance of <see cref="OverTimeAlert"/>.
		/// </summary>
		/// <param name="document">The <see cref="IXmlDocument"/> that this element nodes to.</param>
		/// <param name="parent">The parent <see cref="IXmlNode"/> that this element nodes to.</param>
		public OverTimeAlert(IXmlDocument document, 
			IXmlNode parent) : 
			base( document, parent )
		{ }

		#endregion

	}
}

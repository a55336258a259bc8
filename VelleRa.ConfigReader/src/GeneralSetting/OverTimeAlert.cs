using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.GeneralSetting
{
	/// <summary>
	/// Stxd partial class. you can add some code in section with comment "BEGIN" and "END".
	/// </summary>
	[Serializable]
	public class OverTimeAlert: OverTimeAlertBase
	{
		/// <summary>
		/// This is the concrete type to create, since OverTimeAlertBase is abstract. Its
		/// constructors only forward their arguments.
		/// </summary>
		public OverTimeAlert()
		{
		}
		public OverTimeAlert(IXmlDocument document) : base(document)
		{
		}

		public OverTimeAlert(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}


		#region insert your code in this block.
		// BEGIN INSERT YOUR CODE ... ...

		// END INSERT YOUR CODE ... ...
		#endregion
	}
}

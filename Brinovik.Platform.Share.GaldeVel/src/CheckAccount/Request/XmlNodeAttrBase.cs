/*
 * Holds the attribute name "name" as a constant, the same attribute UserAccountBase reads and
 * writes for the check-account request.
 */
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Request
{
	/// <summary>
	/// 属性命名
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// name属性
		/// </summary>
		public const string Name = "name";



		#region Constructors
		protected XmlNodeAttrBase()
		{
		}

		#endregion //End of Constructors
	}
}

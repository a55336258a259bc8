/*
 * Element names for the IconTrayInfo namespace, held as string constants.
 */
namespace VelleRa.GaldeVel.IconTrayInfo
{
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		public const string IconTrayInfo = "icon-tray-info";
		protected XmlNodeNameBase()
		{}
	}
}

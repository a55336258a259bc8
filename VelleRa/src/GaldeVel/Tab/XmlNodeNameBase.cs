/*
 * Element names for the Tab namespace, held as string constants.
 */
namespace VelleRa.GaldeVel.Tab
{
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		public const string Tab = "tab";
		protected XmlNodeNameBase()
		{}
	}
}

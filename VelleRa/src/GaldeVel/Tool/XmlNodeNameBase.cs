/*
 * Holds the element-name constants "result" and "tool".
 */
namespace VelleRa.GaldeVel.Tool
{
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		public const string Tool = "tool";

		protected XmlNodeNameBase()
		{
		}
	}
}

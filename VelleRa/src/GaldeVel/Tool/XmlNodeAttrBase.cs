/*
 * Attribute names for the Tool namespace, held as string constants; apart from registry-path they
 * match the literals the channel parser reads and writes, and only subclasses can construct it.
 */
namespace VelleRa.GaldeVel.Tool
{
	public abstract class XmlNodeAttrBase
	{
		public const string Id = "id";
		public const string Text = "text";
		public const string Tip = "tip";
		public const string TargetUrl = "target-url";
		public const string RegistryPath = "registry-path";
		public const string OrImage = "or-image";
		public const string MoImage = "mo-image";
		public const string SelectedImage = "selected-image";
		public const string IfForceSeq = "if-force-seq";
		public const string IfForceDisplay = "if-force-display";
		protected XmlNodeAttrBase()
		{}
	}
}

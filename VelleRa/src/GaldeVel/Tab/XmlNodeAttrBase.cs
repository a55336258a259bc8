/*
 * Attribute names for the Tab namespace, held as string constants; apart from code and backup-url
 * they match the literals the channel parser reads and writes, and only subclasses can construct
 * it.
 */
namespace VelleRa.GaldeVel.Tab
{
	public abstract class XmlNodeAttrBase
	{
		public const string Code = "code";
		public const string Id = "id";
		public const string Text = "text";
		public const string Tip = "tip";
		public const string TargetUrl = "target-url";
		public const string BackupUrl = "backup-url";
		public const string OrImage = "or-image";
		public const string MoImage = "mo-image";
		public const string SelectedImage = "selected-image";
		public const string IfForceSeq = "if-force-seq";
		public const string IfForceDisplay = "if-force-display";
		protected XmlNodeAttrBase()
		{}
	}
}

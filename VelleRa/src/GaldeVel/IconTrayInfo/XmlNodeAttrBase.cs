/*
 * Attribute names for the IconTrayInfo namespace, held as string constants; the protected
 * constructor leaves creation to subclasses.
 */
namespace VelleRa.GaldeVel.IconTrayInfo
{
	public abstract class XmlNodeAttrBase
	{
		public const string Id = "id";
		public const string Uri = "uri";
		public const string Title = "title";
		public const string Text = "text";
		public const string Width = "width";
		public const string Height = "height";
		public const string Icon = "icon";
		public const string LastTime = "last-time";
		protected XmlNodeAttrBase()
		{}
	}
}

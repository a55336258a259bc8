namespace VelleRa.ApplySetting
{
	/// <summary>
	/// XML node atteribute names defined in ApplySetting.stxd.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// in-use
		/// </summary>
		public const string InUse = "in-use";

		/// <summary>
		/// name
		/// </summary>
		public const string Name = "name";

		/// <summary>
		/// value
		/// </summary>
		public const string Value = "value";

		/// <summary>
		/// function
		/// </summary>
		public const string Function = "function";

		/// <summary>
		/// index
		/// </summary>
		public const string Index = "index";

		/// <summary>
		/// search-key
		/// </summary>
		public const string SearchKey = "search-key";

		/// <summary>
		/// url
		/// </summary>
		public const string Url = "url";

		/// <summary>
		/// title
		/// </summary>
		public const string Title = "title";


		/// <summary>
		/// Creates a new instance.
		/// </summary>
		protected XmlNodeAttrBase()
		{
		}
	}
}

namespace VelleRa.CustomSetting
{
    using System;
    using Kumaraji.Xml.Stxd;


	///<summary>
	/// Class Tab
	///</summary>
	[Serializable ()]
	public class Tab : TabBase
	{
		#region Constructors

			///<summary>
			/// Constructor for Tab
			///</summary>
			public Tab()
				:
				base()
			{
			}

			///<summary>
			/// Constructor for Tab
			///</summary>
			///<param name="document">dom document object for owner document</param>
			public Tab(IXmlDocument document)
				:
				base(document)
			{
			}

			///<summary>
			/// Constructor for Tab
			///</summary>
			///<param name="document">dom document object</param>
			///<param name="parent">Reference to the parent node</param>
			public Tab(IXmlDocument document,IXmlNode parent)
				:
				base(document,parent)
			{
			}
		#endregion Constructors
	} // class Tab
} // namespace VelleRa.CustomSetting

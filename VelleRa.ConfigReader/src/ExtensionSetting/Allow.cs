namespace VelleRa.ConfigReader.ExtensionSetting
{
    using System;
    using Kumaraji.Xml.Stxd;


	///<summary>
	/// Class Allow
	///</summary>
	[Serializable ()]
	public class Allow : AllowBase
	{
		#region Constructors

			///<summary>
			/// Constructor for Allow
			///</summary>
			public Allow()
				:
				base()
			{
			}

			///<summary>
			/// Constructor for Allow
			///</summary>
			///<param name="document">dom document object for owner document</param>
			public Allow(IXmlDocument document)
				:
				base(document)
			{
			}

			///<summary>
			/// Constructor for Allow
			///</summary>
			///<param name="document">dom document object</param>
			///<param name="parent">Reference to the parent node</param>
			public Allow(IXmlDocument document,IXmlNode parent)
				:
				base(document,parent)
			{
			}
		#endregion Constructors
	} // class Allow
} // namespace VelleRa.ConfigReader.ExtensionSetting

namespace VelleRa.ConfigReader.GeneralSetting
{
    using System;
    using Kumaraji.Xml.Stxd;


	///<summary>
	/// Class Genernal
	///</summary>
	[Serializable ()]
	public class Genernal : GenernalBase
	{

		///<summary>
		/// Constructor for Genernal
		///</summary>
		public Genernal()
			:
			base()
		{
		}

		///<summary>
		/// Constructor for Genernal
		///</summary>
		///<param name="document">dom document object for owner document</param>
		public Genernal(IXmlDocument document)
			:
			base(document)
		{
		}

		///<summary>
		/// Constructor for Genernal
		///</summary>
		///<param name="document">dom document object</param>
		///<param name="parent">Reference to the parent node</param>
		public Genernal(IXmlDocument document,IXmlNode parent)
			:
			base(document,parent)
		{
		}
	} // class Genernal
} // namespace VelleRa.ConfigReader.GeneralSetting

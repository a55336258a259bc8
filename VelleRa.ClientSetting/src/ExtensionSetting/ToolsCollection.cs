namespace VelleRa.ExtensionSetting
{
	using System;
	using System.Collections.Generic;
	using Kumaraji.Xml.Stxd;

	
	///<summary>
	/// A collection that stores <see cref='Tools'/> objects.
	///</summary>
	/// <seealso cref='Tools'/>
	[Serializable()]
	public abstract class ToolsCollectionBase: List<Tools>
	{
	} // class ToolsCollectionBase
	
	///<summary>
	/// A collection that stores <see cref='Tools'/> objects.
	///</summary>
	/// <seealso cref='Tools'/>
	[Serializable()]
	public class ToolsCollection : ToolsCollectionBase
	{
		///<summary>
		/// Default constructor for ToolsCollection. 
		///</summary>
		public ToolsCollection():
		base()
		{
		}
	} // class ToolsCollection
} // namespace VelleRa.ExtensionSetting

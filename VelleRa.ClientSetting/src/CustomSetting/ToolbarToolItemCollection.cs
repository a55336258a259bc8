namespace VelleRa.CustomSetting
{
	using System;
	using System.Xml.Serialization;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// Strongly-typed collection of ToolbarToolItem.
	/// </summary>
	[Serializable]
	public class ToolbarToolItemCollection : ToolbarToolItemCollectionBase
	{

	}
}

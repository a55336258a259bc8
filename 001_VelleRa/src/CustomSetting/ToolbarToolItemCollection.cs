namespace VelleRa.CustomSetting
{
	using System;
	using System.Xml.Serialization;
	using Talvavex.Xml.Stxd;

	/// <summary>
	/// Strongly-typed collection of ToolbarToolItem.
	/// </summary>
	[Serializable]
	public class ToolbarToolItemCollection : ToolbarToolItemCollectionBase
	{

	}
}

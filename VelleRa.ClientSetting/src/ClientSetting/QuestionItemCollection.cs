namespace VelleRa.ClientSetting
{
	using System;
	using System.Xml.Serialization;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// Strongly-typed collection of QuestionItem.
	/// </summary>
	[Serializable]
	public class QuestionItemCollection : QuestionItemCollectionBase
	{

	}
}

namespace VelleRa.ConfigReader.CustomSetting
{
	/// <summary>
	/// a static class that contains xml node name defined. 
	/// the code of this part can be modified.
	/// </summary>
	public abstract partial class XmlNodeNameBase 
	{
		// change xml node name here
	}
}

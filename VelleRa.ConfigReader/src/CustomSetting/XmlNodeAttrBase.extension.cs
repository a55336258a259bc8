namespace VelleRa.ConfigReader.CustomSetting
{
	/// <summary>
	/// a static class that contains xml attribute name defined. 
	/// the code of this part can be modified.
	/// </summary>
	public abstract partial class XmlNodeAttrBase 
	{
		// change xml attribute name here
	}
}

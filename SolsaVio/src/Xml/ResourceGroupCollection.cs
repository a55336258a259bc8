using System;

namespace SolsaVio.Xml
{
	/// <summary>
	/// An object representing a collection of SolsaVio.Xml.ResourceGroup objects.
	/// </summary>
	[Serializable]
	public class ResourceGroupCollection : ResourceGroupCollectionBase
	{
        #region 构造函数
	
		/// <summary>
		/// Initializes a new instance of the SolsaVio.Xml.ResourceGroupCollection class.
		/// </summary>
		public ResourceGroupCollection(){}

		#endregion
	}
}

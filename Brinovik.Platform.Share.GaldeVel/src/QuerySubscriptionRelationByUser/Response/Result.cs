using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Response
{
	#region Model type Result
	///<summary>
	///Model type for xml node "result"
	///</summary>
	[Serializable]
	public class Result : ResultBase
	{
		#region Constructs
		///<summary>Basic constructor</summary>
		public Result() : base()
		{
		}

		///<summary>Basic constructor</summary>
		public Result(IXmlDocument document) : base(document)
		{
		}

		///<summary>Basic constructor</summary>
		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
	#endregion

}

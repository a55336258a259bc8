using System;
using System.Xml.Schema;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Request
{
	#region Base type for xml node attribute
	///<summary>Base type for xml node attribute</summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>Attribute name constant</summary>
		public const string SeqNo = "seq-no";
	}
	#endregion

}

/*
 * Instantiable list of StatusBarInfo items; its only addition is a public constructor, which the
 * protected base does not offer.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
	/// <summary>
	/// StatusBarInfoCollection 的摘要说明。
	/// </summary>
	[Serializable]
	public class StatusBarInfoCollection : StatusBarInfoCollectionBase
	{
		public StatusBarInfoCollection() : base()
		{
		}
	}
}

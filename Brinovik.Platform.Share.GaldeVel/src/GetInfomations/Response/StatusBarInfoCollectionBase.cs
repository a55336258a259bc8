/*
 * Serializable typed List of StatusBarInfo whose constructor is protected, so instances can only
 * be created through a derived class such as StatusBarInfoCollection.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
	/// <summary>
	/// StatusBarInfoCollectionBase 的摘要说明。
	/// </summary>
	[Serializable]
	public abstract class StatusBarInfoCollectionBase : System.Collections.Generic.List<global::Brinovik.Platform.Share.GaldeVel.GetInfomations.Response.StatusBarInfo>
	{
		protected StatusBarInfoCollectionBase() : base()
		{
		}
	}
}

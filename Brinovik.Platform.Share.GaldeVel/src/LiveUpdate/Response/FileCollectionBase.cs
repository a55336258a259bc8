/*
 * Abstract serializable generic List of File objects; its protected parameterless constructor
 * means only subclasses can be created.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	/// <summary>
	/// FileCollectionBase 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public abstract class FileCollectionBase : System.Collections.Generic.List<File>
	{
		#region Constructors

		protected FileCollectionBase()
		{}
		#endregion
	}
}

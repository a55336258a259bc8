/*
 * Abstract, serializable List of DefaultNickNameItem that adds no members; only subclasses can
 * construct it.
 */
using System;
using System.Collections.Generic;

using Kumaraji.Xml.Stxd;


namespace VelleRa.ClientSetting {
	[Serializable]
	public abstract class DefaultNickNameItemCollectionBase : List<DefaultNickNameItem>
	{
		protected DefaultNickNameItemCollectionBase()
		{
		}
	}
}

namespace VelleRa.GeneralSetting
{
	using System;
	using System.Collections.Generic;
	using Kumaraji.Xml.Stxd;

	
	///<summary>
	/// A collection that stores <see cref='LastPages'/> objects.
	///</summary>
	/// <seealso cref='LastPages'/>
	[Serializable()]
	public abstract class LastPagesCollectionBase: List<LastPages>
	{
	} // class LastPagesCollectionBase
} // namespace VelleRa.GeneralSetting

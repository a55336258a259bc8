/*
 * Concrete serializable MouseMove list with no members of its own.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.ApplySetting
{
	[Serializable]
	public class MouseMoveCollection : MouseMoveCollectionBase
	{
	}
}

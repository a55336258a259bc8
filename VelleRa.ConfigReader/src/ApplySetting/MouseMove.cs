using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.ApplySetting
{
	/// <summary>
	/// Stxd partial class. you can add some code in section with comment "BEGIN" and "END".
	/// </summary>
	[Serializable]
	public class MouseMove: MouseMoveBase
	{
		/// <summary>
		/// This is the concrete type to create, since MouseMoveBase is abstract. Its constructors
		/// only forward their arguments.
		/// </summary>
		public MouseMove()
		{
		}
		public MouseMove(IXmlDocument document) : base(document)
		{
		}

		public MouseMove(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}


		#region insert your code in this block.
		// BEGIN INSERT YOUR CODE ... ...

		// END INSERT YOUR CODE ... ...
		#endregion
	}
}

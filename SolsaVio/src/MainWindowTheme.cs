/*
 * Main window theme that extends the window theme with one extra rectangle, read from the
 * tool-view-margin attribute when the element is parsed.
 */
using System;

namespace SolsaVio
{
	using System.Drawing;

	using SolsaVio.Xml;
	
	[Serializable()]
	public class MainWindowTheme : WindowTheme
	{
		public MainWindowTheme(UiElement e, StringTable st) : base(e, st)
		{
			this._toolViewMargin = ParseRectangle(e["tool-view-margin"]);
		}

		private Rectangle _toolViewMargin = Rectangle.Empty;

		public Rectangle ToolViewMargin
		{
			get{return this._toolViewMargin;}
			set{this._toolViewMargin = value;}
		}
	}
}

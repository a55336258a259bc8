/*
 * Event data that reports a side tab page, its index and the tab control action; all three are set
 * once in the constructor and exposed read-only.
 */
namespace SolsaVio
{
	using System;
	using System.Windows.Forms;

	public class SideTabControlEventArgs : EventArgs
	{
		private TabControlAction action;
		private ISideTabPage tabPage;
		private int tabPageIndex;

		public SideTabControlEventArgs(ISideTabPage tabPage, int tabPageIndex, TabControlAction action)
		{
			this.tabPage = tabPage;
			this.tabPageIndex = tabPageIndex;
			this.action = action;
		}

		public TabControlAction Action
		{
			get{return this.action;}
		}

		public ISideTabPage TabPage
		{
			get{return this.tabPage;}
		}

		public int TabPageIndex
		{
			get{return this.tabPageIndex;}
		}
	}
}

/*
 * Event data for a side tab change that can be cancelled. It carries the tab page, its index and
 * the action, all fixed at construction. Cancel starts at the value passed in, and handlers may
 * change it.
 */
namespace SolsaVio
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class SideTabControlCancelEventArgs : CancelEventArgs
	{
		private TabControlAction action;
		private ISideTabPage tabPage;
		private int tabPageIndex;

		public SideTabControlCancelEventArgs(ISideTabPage tabPage, int tabPageIndex, bool cancel, TabControlAction action)
		: base(cancel)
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

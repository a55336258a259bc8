/*
 * Exposes the WinForms MainMenu through IMainMenu: the constructor sets the name, MenuItems is
 * shown as an IList, and the explicit members forward to the inherited ones.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// ElvavelMainMenu
	/// </summary>
	public class ElvavelMainMenu : MainMenu, IMainMenu
	{
		public ElvavelMainMenu(String name)
		{
			Name = name;
		}
		#region 重写IMainMenu接口的属性

		/// <summary>
		/// 菜单条集合
		/// </summary>
		public new IList MenuItems
		{
			get
			{
				return base.MenuItems;
			}
		}
		#endregion
		
		#region IMainMenu 成员
		/// <summary>
		/// Subscriptions made through IMainMenu go straight onto the inherited Collapse event.
		/// </summary>
		event EventHandler IMainMenu.Collapse
		{
			add
			{
				Collapse += value;
			}
			remove
			{
				Collapse -= value;
			}
		}
		#endregion
		
		#region IMenu 成员
		string IMenu.Name
		{
			get
			{
				return Name;
			}
			set
			{
				Name = value;
			}
		}
    
		object IMenu.Tag
		{
			get
			{
				return Tag;
			}
			set
			{
				Tag = value;
			}
		}
		#endregion
	}
}

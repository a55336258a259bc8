/*
 * Lets callers that know only IContextMenu and IMenu list this WinForms ContextMenu's items, show
 * it against an IControl and subscribe to its Popup event. Every interface member forwards
 * straight to the inherited menu.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{

	/// <summary>
	/// 快捷菜单。
	/// </summary>
    public class ElvavelContextMenu : ContextMenu, IContextMenu, IMenu
	{
        public ElvavelContextMenu(string name)
        {
            Name = name;
        }

        #region IContextMenu 成员

        public new IList MenuItems
        {
            get
            {
                return base.MenuItems;
            }
        }

        public new Control SourceControl
        {
            get
            {
                return base.SourceControl;
            }
        }

        /// <summary>
        /// The IControl is cast with as, so it must be a WinForms Control subclass; for any other
        /// implementation the base Show receives null.
        /// </summary>
        public void Show(IControl control, Point pos)
        {
            base.Show(control as Control, pos);
        }

        public void Show(IControl control, Point pos, LeftRightAlignment alignment)
        {
            base.Show(control as Control, pos, alignment);
        }

        /// <summary>
        /// Adding or removing through the interface changes the same handler list as the inherited
        /// Popup event.
        /// </summary>
        event EventHandler IContextMenu.Popup
        {
            add
            {
                Popup += value;
            }
            remove
            {
                Popup -= value;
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

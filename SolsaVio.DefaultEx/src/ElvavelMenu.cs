/*
 * A thin WinForms Menu subclass that exposes its item collection, Name and Tag through the IMenu
 * interface by forwarding to the base members.
 */
using System.Collections;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    public class ElvavelMenu : Menu, IMenu
    {
        public ElvavelMenu(MenuItem[] items) : base(items) { }
        public new IList MenuItems => base.MenuItems;
        string IMenu.Name { get { return Name; } set { Name = value; } }
        object IMenu.Tag { get { return Tag; } set { Tag = value; } }
    }
}

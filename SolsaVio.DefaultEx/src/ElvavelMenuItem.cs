/*
 * Adapts a WinForms MenuItem to the IMenuItem and IMenu interfaces, with each explicit member
 * forwarding to the inherited MenuItem member of the same name.
 */
namespace SolsaVio.DefaultEx {
using System ;
using System.Collections ;
using System.Windows.Forms ;

  public class ElvavelMenuItem : MenuItem, IMenuItem, IMenu {
    #region Constructors and Destructor

    public  ElvavelMenuItem(string name) {
      Name  = name ;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Returns the live child collection typed as IList, so items added through it become real
    /// submenu entries.
    /// </summary>
    public  new IList MenuItems {
      get { return base.MenuItems ; }
    }

    #endregion

    #region IMenu Members

    /// <summary>
    /// Reaches the same Name that the constructor assigns.
    /// </summary>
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

    #region IMenuItem ÉùÃ÷µÄ»Øµ÷

    bool IMenuItem.Checked {
      get { return this.Checked ; }
      set { this.Checked = value ; }
    }

    bool IMenuItem.Enabled {
      get { return this.Enabled ; }
      set { this.Enabled = value ; }
    }

    /// <summary>
    /// Setting Index through the interface moves this item within its parent menu, as
    /// MenuItem.Index does.
    /// </summary>
    int IMenuItem.Index {
      get { return this.Index ; }
      set { this.Index = value ; }
    }

    event EventHandler IMenuItem.Click {
      add    { this.Click += value ; }
      remove { this.Click -= value ; }
    }

    event EventHandler IMenuItem.Popup {
      add    { this.Popup += value ; }
      remove { this.Popup -= value ; }
    }

    bool IMenuItem.RadioCheck {
      get { return this.RadioCheck ; }
      set { this.RadioCheck = value ; }
    }

    /// <summary>
    /// Select here is the MenuItem event raised when the item is highlighted, not a method.
    /// </summary>
    event EventHandler IMenuItem.Select {
      add    { this.Select += value ; }
      remove { this.Select -= value ; }
    }

    Shortcut IMenuItem.Shortcut {
      get { return this.Shortcut ; }
      set { this.Shortcut = value ; }
    }

    bool IMenuItem.ShowShortcut {
      get { return this.ShowShortcut ; }
      set { this.ShowShortcut = value ; }
    }

    string IMenuItem.Text {
      get { return this.Text ; }
      set { this.Text = value ; }
    }

    bool IMenuItem.Visible {
      get { return this.Visible ; }
      set { this.Visible = value ; }
    }
    #endregion
  }
}

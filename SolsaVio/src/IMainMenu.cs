/*
 * Extends the menu contract with a Collapse event for top-level menus.
 */
using System;

using System.Windows.Forms;

namespace SolsaVio
{
    public interface IMainMenu : IMenu
    {
        event EventHandler Collapse;
    }
}

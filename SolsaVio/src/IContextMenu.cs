/*
 * Context menu built on IMenu that is shown at a Point relative to an IControl, optionally with a
 * left-right alignment, and raises Popup.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio
{
    public interface IContextMenu : IMenu
    {
        Control SourceControl { get; }

        event EventHandler Popup;

        void Show(IControl control, Point pos);
        void Show(IControl control, Point pos, LeftRightAlignment alignment);
    }
}

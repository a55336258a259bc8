/*
 * Tool strip contract that covers the WinForms ToolStrip members used here, plus UpdateSchema.
 * Items holds WinForms ToolStripItem objects directly, so callers add and find entries with the
 * library types. GetItemAt returns the item under a point in client coordinates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace SolsaVio
{
    public interface IToolStrip : IControl
    {
        event EventHandler                          AutoSizeChanged;
        event EventHandler                          BeginDrag;
        event EventHandler                          CausesValidationChanged;
        event ControlEventHandler                   ControlAdded;
        event ControlEventHandler                   ControlRemoved;
        event EventHandler                          EndDrag;
        /// <summary>
        /// ItemClicked carries the clicked ToolStripItem in its args, so a single handler can serve
        /// every item instead of wiring Click on each one.
        /// </summary>
        event ToolStripItemClickedEventHandler      ItemClicked;
        event ToolStripItemEventHandler             ItemRemoved;
        event EventHandler                          LayoutCompleted;
        event EventHandler                          LayoutStyleChanged;
        event PaintEventHandler                     PaintGrip;
        event EventHandler                          RendererChanged;
        bool                                        AllowMerge                  { get; set; }
        ToolStripDropDownDirection                  DefaultDropDownDirection    { get; set; }
        ToolStripItemCollection                     Items                       { get; }
        /// <summary>
        /// Orientation is read-only here. In WinForms it follows from LayoutStyle.
        /// </summary>
        Orientation                                 Orientation                 { get; }
        ToolStripLayoutStyle                        LayoutStyle                 { get; set; }
        ToolStripOverflowButton                     OverflowButton              { get; }

        ToolStripItem                               GetItemAt                   (Point point);
        ToolStripItem                               GetItemAt                   (int x, int y);
        /// <summary>
        /// This method shares its name and signature with IThemedControl.UpdateSchema, so a class
        /// that implements both interfaces satisfies both with one method.
        /// </summary>
        void                                        UpdateSchema                ();
    }
}

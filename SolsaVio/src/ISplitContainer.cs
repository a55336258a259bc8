/*
 * Split container contract that matches the WinForms SplitContainer. Children are placed in Panel1
 * or Panel2 through add and clear methods that take IControl, and SetTheme restyles the container.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface ISplitContainer : IControl 
    {
        SplitterPanel Panel1
        { get; }
        int Panel1MinSize
        { get; set; }
        SplitterPanel Panel2
        { get; }
        int Panel2MinSize
        { get; set; }
        int SplitterIncrement
        { get; set; }
        /// <summary>
        /// SplitterDistance is the divider position in pixels from the left or top edge. It has to
        /// leave each panel at least its Panel1MinSize or Panel2MinSize.
        /// </summary>
        int SplitterDistance
        { get; set; }
        int SplitterWidth
        { get; set; }
        FixedPanel FixedPanel
        { get; set; }
        void AddPanel1Control(IControl ctrl);
        void AddPanel2Control(IControl ctrl);
        void ClearPanel1Child();
        void ClearPanel2Child();
        void SetTheme();
        event EventHandler AutoSizeChanged;
        event ControlEventHandler ControlAdded;
        event ControlEventHandler ControlRemoved;
        event EventHandler PaddingChanged;
        event SplitterEventHandler SplitterMoved;
        event SplitterCancelEventHandler SplitterMoving;
    }
}

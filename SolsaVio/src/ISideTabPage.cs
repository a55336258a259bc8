/*
 * One page of the side tab strip: names and texts, an image with a CustomedTabImage flag, the
 * hosted control and a BizID string. Selecting, Deselecting and Closing pass CancelEventArgs so a
 * handler can veto them, and they are paired with Selected, Deselected and Closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace SolsaVio
{
    public interface ISideTabPage
    {
        string Name
        { get; set; }
        string ToolTipText
        { get; set; }
        string TabText
        { get; set; }
        Image ImageNormal
        { get; set; }
        bool CustomedTabImage
        {
            get; set;
        }
        IControl PageControl
        { get; set; }
        string BizID
        { get; set; }
        void InitializeData();
        event EventHandler<EventArgs> Refresh;
        event EventHandler<CancelEventArgs> Closing;
        event EventHandler<EventArgs> Closed;
        event EventHandler<CancelEventArgs> Selecting;
        event EventHandler<EventArgs> Selected;
        event EventHandler<CancelEventArgs> Deselecting;
        event EventHandler<EventArgs> Deselected;
    }
}

/*
 * Declares the shared control surface that the combo box, window, grid, label and other control
 * interfaces extend. It mirrors WinForms Control properties, events and methods so callers can
 * work with controls through the interface. Links between controls are typed as IControl,
 * IContextMenu or IContextMenuStrip, while sizes, cursors, enums and event arguments stay WinForms
 * types. GetControlObj returns an untyped object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace SolsaVio
{
    public interface IControl
    {
        bool AllowDrop{get;set;}
        AnchorStyles Anchor{get;set;}
        Point AutoScrollOffset{get;set;}
        int Bottom{get;}
        bool CanFocus{get;}
        bool CausesValidation{get;set;}
        Rectangle ClientRectangle{get;}
        Size ClientSize{get;set;}
        bool ContainsFocus{get;}
        /// <summary>
        /// Both menu kinds are typed as the library's interfaces, so a plain WinForms ContextMenu
        /// or ContextMenuStrip cannot be assigned here unless it implements them.
        /// </summary>
        IContextMenu ContextMenu{get;set;}
        IContextMenuStrip ContextMenuStrip{get;set;}
        /// <summary>
        /// Controls is a non-generic IList, so its elements come back as object and need a cast
        /// before any typed use.
        /// </summary>
        IList Controls{get;}
        bool Created{get;}
        Cursor Cursor{get;set;}
        bool Disposing{get;}
        DockStyle Dock{get;set;}
        bool Enabled{get;set;}
        bool Focused{get;}
        bool HasChildren{get;}
        int Height{get;set;}
        ImeMode ImeMode{get;set;}
        /// <summary>
        /// InvokeRequired pairs with the two BeginInvoke overloads for crossing to the control's
        /// thread, following the WinForms members they mirror.
        /// </summary>
        bool InvokeRequired{get;}
        bool IsDisposed{get;}
        int Left{get;set;}
        Point Location{get;set;}
        Size MaximumSize{get;set;}
        Size MinimumSize{get;set;}
        string Name{get;set;}
        /// <summary>
        /// Parent and TopLevelControl are typed as IControl, so walking up the tree stays within
        /// this interface.
        /// </summary>
        IControl Parent{get;set;}
        int Right{get;}
        Size Size{get;set;}
        int TabIndex{get;set;}
        bool TabStop{get;set;}
        object Tag{get;set;}
        string Text{get;set;}
        int Top{get;set;}
        IControl TopLevelControl{get;}
        bool UseWaitCursor{get;set;}
        bool Visible{get;set;}
        int Width{get;set;}
        
        event EventHandler BackColorChanged;
        event EventHandler BackgroundImageChanged;
        event EventHandler BackgroundImageLayoutChanged;
        event EventHandler Click;
        event EventHandler ClientSizeChanged;
        event EventHandler ContextMenuChanged;
        event EventHandler CursorChanged;
        event EventHandler DockChanged;
        event EventHandler Disposed;
        event EventHandler DoubleClick;
        event DragEventHandler DragDrop;
        event DragEventHandler DragEnter;
        event EventHandler DragLeave;
        event DragEventHandler DragOver;
        event EventHandler EnabledChanged;
        event EventHandler Enter;
        event EventHandler FontChanged;
        event EventHandler ForeColorChanged;
        event GiveFeedbackEventHandler GiveFeedback;
        event EventHandler GotFocus;
        event HelpEventHandler HelpRequested;
        event InvalidateEventHandler Invalidated;
        event KeyEventHandler KeyDown;
        event KeyEventHandler KeyUp;
        event KeyPressEventHandler KeyPress;
        event EventHandler Leave;
        event EventHandler LostFocus;
        event MouseEventHandler MouseClick;
        event MouseEventHandler MouseDoubleClick;
        event EventHandler MouseEnter;
        event MouseEventHandler MouseDown;
        event MouseEventHandler MouseUp;
        event EventHandler MouseHover;
        event EventHandler MouseLeave;
        event MouseEventHandler MouseMove;
        event MouseEventHandler MouseWheel;
        event EventHandler ParentChanged;
        event EventHandler RegionChanged;
        event EventHandler Resize;
        event EventHandler SizeChanged;
        event EventHandler TabIndexChanged;
        event EventHandler TabStopChanged;
        event EventHandler TextChanged;
        event EventHandler Validated;
        event System.ComponentModel.CancelEventHandler Validating;
        event EventHandler VisibleChanged;

        IAsyncResult BeginInvoke(Delegate method);
        IAsyncResult BeginInvoke(Delegate method, params object[] args);
        void BringToFront();
        void DrawToBitmap(Bitmap bitmap, Rectangle targetRectangle);
        /// <summary>
        /// IControl does not extend IDisposable, so Dispose must be called explicitly on a variable
        /// of this type; a using statement will not accept it.
        /// </summary>
        void Dispose();
        DragDropEffects DoDragDrop(object Data, DragDropEffects allowedEffects);
        bool Focus();
        void Hide();
        void Invalidate();
        void Invalidate(Rectangle rect);
        void PerformLayout();
        Point PointToClient(Point p);
        Point PointToScreen(Point p);
        Rectangle RectangleToClient(Rectangle r);
        Rectangle RectangleToScreen(Rectangle r);
        void Refresh();
        void ResetBackColor();
        void ResetCursor();
        void ResetFont();
        void ResetForeColor();
        void Select();
        void SendToBack();
        void Show();
        void SuspendLayout();
        void Update();
        /// <summary>
        /// Returns object, so callers must cast the result to whatever type they expect.
        /// </summary>
        object GetControlObj();
    }
}

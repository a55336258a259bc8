/*
 * Link hosted in the status strip, with link text and url. ScrollSpeed is write-only, and
 * AlwaysScroll and ScrollComplete govern scrolling.
 */
using System;

namespace SolsaVio
{
    public interface IStatusLinkedLabel : IToolStripControlHost, IToolStripItem
    {
        event StatusLinkedLabelEventHandler LinkClicked;
        event EventHandler ScrollComplete;
        bool AlwaysScroll
        { get; set; }
        string LinkText
        { get; set; }
        string LinkUrl
        { get; set; }
        int ScrollSpeed
        { set; }
    }
}

/*
 * Base menu contract: an untyped MenuItems list, a Name, a Tag object and a Disposed event.
 */
using System;
using System.Collections.Generic;
using System.Collections;
namespace SolsaVio
{
    public interface IMenu
    {
        IList MenuItems
        { get; }
        event EventHandler Disposed;
        string Name
        { get; set; }
        object Tag
        { get; set; }
    }
}

/*
 * Link label that extends ILabel with link colors for the normal, visited and disabled states, a
 * LinkBehavior and the LinkClicked event.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio
{
    public interface ILinkLabel : ILabel
    {
        Color DisabledLinkColor{get;set;}
        LinkBehavior LinkBehavior{get;set;}
        Color LinkColor{get;set;}
        bool LinkVisited{get;set;}
        Color VisitedLinkColor{get;set;}

        event LinkLabelLinkClickedEventHandler LinkClicked;
    }
}

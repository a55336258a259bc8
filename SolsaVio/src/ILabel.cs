/*
 * Label on top of IControl with image, auto-size and fore color members, plus color setters keyed
 * by an appID string and a reset for each of them.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio
{
    public interface ILabel : IControl
    {
        bool AutoSize{get;set;}
        Image BackgroundImage{get;set;}
        Image Image{get;set;}
        Color ForeColor{get;set;}

        void SetForeColor(string appID);
        void SetBackColor(string appID);

        void ResetDefaultForeColor();
        void ResetDefaultBackColor();
    }
}

/*
 * A tab page as a panel, adding image choice by index or key, a tooltip and visual-style
 * background.
 */
namespace SolsaVio
{
    public interface ITabPage :IPanel ,IControl 
    {
        int ImageIndex { get; set; }
        string ImageKey { get; set; }
        string ToolTipText { get; set; }
        bool UseVisualStyleBackColor { get; set; }

    }
}

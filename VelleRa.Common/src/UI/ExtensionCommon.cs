using System.Windows.Forms;

namespace VelleRa.Common.UI
{
    /// <summary>
	/// 用于处理节点重绘的委托
	/// </summary>
	internal delegate void RefreshSettingPanelDelegate(TreeNode node);

    /// <summary>
	/// 恢复默认设置事件的处理委托
	/// </summary>
    public delegate void SettingDefaultEventHandler(object sender, SettingDefaultEventArgs e);
}

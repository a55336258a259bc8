/*
 * Check box contract over IControl that mirrors the Windows Forms check box members: check state
 * and its two change events, check and image alignment, image sources, ellipsis and auto-size.
 */
namespace SolsaVio
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public interface ICheckBox : IControl
	{
		event System.EventHandler CheckedChanged;

		event System.EventHandler CheckStateChanged;

		bool AutoEllipsis {
			get;
			set;
		}

		ContentAlignment CheckAlign {
			get;
			set;
		}

		bool Checked {
			get;
			set;
		}

		CheckState CheckState {
			get;
			set;
		}
		Image Image {
			get;
			set;
		}

		ContentAlignment ImageAlign {
			get;
			set;
		}

		int ImageIndex {
			get;
			set;
		}

		ImageList ImageList {
			get;
			set;
		}

		bool AutoSize {
			get;
			set;
		}
	}
}

/*
 * Holds one keyboard shortcut as three modifier flags plus an integer key value, filled either by
 * the four-argument constructor or by setting properties after the parameterless constructor.
 */
using System;
using System.Windows.Forms;

namespace VelleRa
{
	[Serializable]
	public class ClientShortCutKey
	{
		private bool _hasControlKey;
		public bool HasControlKey
		{
			get { return this._hasControlKey; }
			set { this._hasControlKey = value; }
		}

		private bool _hasAltKey;
		public bool HasAltKey
		{
			get { return this._hasAltKey; }
			set { this._hasAltKey = value; }
		}

		private bool _hasShiftKey;
		public bool HasShiftKey
		{
			get { return this._hasShiftKey; }
			set { this._hasShiftKey = value; }
		}

		private int _keyValue;
		public int KeyValue
		{
			get { return this._keyValue; }
			set { this._keyValue = value; }
		}

		/// <summary>
		/// Arguments come in control, alt, shift order, and each is stored in its own matching
		/// field.
		/// </summary>
		public ClientShortCutKey(bool control, bool alt, bool shift, int keyValue)
		{
			this._hasControlKey = control;
			this._hasShiftKey = shift;
			this._hasAltKey = alt;
			this._keyValue = keyValue;
		}

		/// <summary>
		/// Leaves every flag false and the key value at 0.
		/// </summary>
		public ClientShortCutKey() { }
	}
}

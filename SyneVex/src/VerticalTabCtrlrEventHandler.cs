/*
 * Relays two client events to the side bar controller: a configuration change raises
 * SideBarToolsChanged, and a network state change calls NetConnectChanged. The constructor
 * registers it as an asynchronous handler, and Dispose unregisters it.
 */
using System;
using VelleRa.Common;
using VelleRa.Base;

namespace SyneVex
{
	/// <summary>
	/// 事件处理器
	/// </summary>
	public class VerticalTabCtrlrEventHandler : IEventHandler, IDisposable
	{
		IPrimaryController _clientCtrlr;
		VerticalTabCtrlr _verticalTabCtrlr;

		#region E
		#region EventSideBarToolsChanged
		/// <summary>
		/// Fires when the side bar tools change.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler SideBarToolsChanged;
		#endregion
		#endregion

		/// <summary>
		/// Other event ids are ignored. A configuration event that arrives before VerticalTabCtrlr
		/// subscribes finds no listener and is dropped, and exceptions are logged.
		/// </summary>
		public void Handle(AppEvent appEvent)
		{
			try
			{
				switch (appEvent.EventID)
				{
					case AppEventID.ConfigurationChanged:
						// 配置信息已经发生变更，下发更新后的配置内容
						if (SideBarToolsChanged != null)
						{
							SideBarToolsChanged(this, EventArgs.Empty);
						}
						break;
					case AppEventID.Network_NetStateChanged:
						// 更新网页
						_verticalTabCtrlr.NetConnectChanged(appEvent);
						break;
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		void RegisterEvent()
		{
			_clientCtrlr.RegisterEventAsyncHandler(new uint[] { 
                AppEventID.ConfigurationChanged, 
				AppEventID.Network_NetStateChanged},
				this);
		}
		public void Dispose()
		{
			_clientCtrlr.UnregisterEventHandler(this);
		}

		public VerticalTabCtrlrEventHandler(IPrimaryController clientCtrlr, VerticalTabCtrlr verticalTabCtrlr)
		{
			_clientCtrlr = clientCtrlr;
			_verticalTabCtrlr = verticalTabCtrlr;

			this.RegisterEvent();
		}
	}
}

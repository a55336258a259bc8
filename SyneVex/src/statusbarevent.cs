/*
 * Routes application events to the status bar controller, with each event ID handled here mapped
 * to one StatusBarCtrlr method. For progress, script-error and status-text events, the named
 * values are first read from the event arguments and cast to int or string. Unlisted IDs are
 * ignored.
 */
namespace SyneVex
{
	using System;
	using VelleRa.Common;
	using VelleRa.Base;

	public class StatusBarEvent : IEventHandler
	{
		private StatusBarCtrlr _ctrlr = null;

		public StatusBarEvent(StatusBarCtrlr ctrlr)
		{
			_ctrlr = ctrlr;
		}

		#region IEventHandler Members

		public void Handle(AppEvent appEvent)
		{
			uint id = appEvent.EventID;

			switch (id)
			{
				case ClientCommandIDs.UpdateAd:
					_ctrlr.OnAdvertismentChanged();
					break;
				case ClientCommandIDs.UpdateDial:
					_ctrlr.SetOnlineTimer();
					break;
				case ApplicationDefine.Event_DocumentChange:
					_ctrlr.OnFrontPageChanged();
					break;
				case ApplicationDefine.Event_ZoomLevelChange:
					_ctrlr.OnZoomChanged();
					break;
				case ApplicationDefine.Event_LoadingProgressChange:
					// Both values are unboxed with (int), so each must be present as a boxed int.
					int progress = (int)appEvent.EventArgs.GetData("progress");
					int progressMax = (int)appEvent.EventArgs.GetData("progressmax");
					_ctrlr.OnProgressChanged(progress, progressMax);
					break;
				case ApplicationDefine.Event_ProtocolError:
					{
						string errorline = (string)appEvent.EventArgs.GetData("errorline");
						string errorcharacter = (string)appEvent.EventArgs.GetData("errorcharacter");
						string errormessage = (string)appEvent.EventArgs.GetData("errormessage");
						string errorcode = (string)appEvent.EventArgs.GetData("errorcode");
						string errorurl = (string)appEvent.EventArgs.GetData("errorurl");

						_ctrlr.OnScripErrorFind(errorline, errorcharacter, errormessage, errorcode, errorurl);
					}
					break;
				case ApplicationDefine.Event_StatusBarTextChanged:
					string text = (string)appEvent.EventArgs.GetData("text");
					_ctrlr.OnStatusTextChanged(text);
					break;
				default:
					break;
			}
		}

		#endregion
	}
}

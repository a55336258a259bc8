/*
 * Holds one lazily created instance that, once Initialize has the controller, builds the
 * advertise, function, simple-info and resource receivers and registers itself for command 4018.
 * When that command arrives, Excute runs CheckKeepAliveResult. It takes the keep-alive Result,
 * fetches the local system config through the controller and compares versions section by section.
 * A difference sends a system-config sync command or makes the matching receiver fetch again.
 * Initialize must run before any command arrives, because the handlers read the fields it sets.
 */
using System;

using VelleRa.Common;
using VelleRa.Base;
using Brinovik.Platform.Share.GaldeVel.KeepAlive.Response;

namespace VelleRa
{
    public class InformationReceiveMgr : MarshalByRefObject, ICommandHandler
    {
        /// <summary>
        /// Controller used both to register this handler and to send every command built here; set
        /// by Initialize.
        /// </summary>
        private PrimaryController _clientCtrlr;

        private AdvertiseReceiver _adverstiseReceiver;
        private FunctionDataReceiver _fncDataReceiver;
        private SimpleInfoReceiver _simpleInfoReceiver;

        private ResourceDataMgr _resourceDataMgr;
        public ResourceDataMgr ResourceDataMgr { get { return _resourceDataMgr; } }

        public FunctionDataReceiver FncDataReceiver { get { return _fncDataReceiver; } }

        /// <summary>
        /// Lock object guarding first creation of the shared instance.
        /// </summary>
        private static object _syncRoot = new object();

        private static InformationReceiveMgr _informationReceiveMgr = null;
        public static InformationReceiveMgr Instance
        {
            get
            {
                // Fast path: once the instance exists, callers skip the lock.
                if (_informationReceiveMgr != null) return _informationReceiveMgr;

                lock (_syncRoot)
                {
                    // Checked again inside the lock so two threads racing on first access cannot
                    // both create an instance.
                    if (_informationReceiveMgr == null)
                    {
                        _informationReceiveMgr = new InformationReceiveMgr();
                    }
                    return _informationReceiveMgr;
                }
            }
        }


        /// <summary>
        /// Makes CheckLocalResource go out only once per instance; it is set before the send, so a
        /// failing send is not retried on a later keep-alive.
        /// </summary>
        private bool _sendCheckResource = false;
        public void Initialize(VelleRa.Common.PrimaryController clientCtrlr)
        {
            _clientCtrlr = clientCtrlr;

            _adverstiseReceiver = new AdvertiseReceiver();
            _adverstiseReceiver.Initialize(clientCtrlr);

            _fncDataReceiver = new FunctionDataReceiver();
            _fncDataReceiver.Initialize(clientCtrlr);

            _simpleInfoReceiver = new SimpleInfoReceiver();
            _simpleInfoReceiver.Initialize(clientCtrlr);

            _resourceDataMgr = new ResourceDataMgr();
            _resourceDataMgr.Initialize(clientCtrlr);

            ResourceDataChecker rch = new ResourceDataChecker();
            rch.Initialize(clientCtrlr);

            // Registration comes last, after every receiver the keep-alive handler uses has been
            // created.
            RegisterCmd();
        }

        /// <summary>
        /// Returns true when a sync is needed. If the keep-alive has no CooperatePlatforms section,
        /// it returns false because there is nothing to compare. If only the local copy lacks it,
        /// it returns true, and differing versions also return true. Any exception is logged and
        /// counted as true, so a fault leads to syncing.
        /// </summary>
        private bool CheckCooperatePlatformsVersion(Result res, global::Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.SystemConfig sys)
        {
            try
            {
                if (res.SystemConfig.CooperatePlatforms == null) return false;
                if (sys.CooperatePlatforms == null) return true;
                if (res.SystemConfig.CooperatePlatforms.Version != sys.CooperatePlatforms.Version) return true;
                return false;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return true;
            }
        }

        private void CheckKeepAliveResult(AppCommand appCmd)
        {
            try
            {
                // The result travels under the "keepalive" argument; null means nothing to
                // compare, so the method returns without sending anything.
                Result KeepAliveRestult = (Result)appCmd.Arguments.GetData("keepalive");
                if (KeepAliveRestult == null) return;

                AppCommand appCmdGetSystemConfig = new AppCommand(this,
                        ClientCommandID.GET_CLIENTCONFIGDATE, AppCommandArgs.Empty);
                _clientCtrlr.Send(appCmdGetSystemConfig);
                // The config is read from the same command object right after Send, so this relies
                // on Send having filled it in by the time it returns.
                global::Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.SystemConfig sys = (global::Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.SystemConfig)appCmdGetSystemConfig.GetData("systemconfig");

                // Any one of the six section versions differing, or the cooperate-platform check,
                // triggers one sync. For example, keep-alive Sso.Version 3 against a local 2 sends
                // SYNC_SYSTEM_CONFIG. A null section throws here, and the outer catch then skips
                // all the later checks.
                if (KeepAliveRestult.SystemConfig.BaseService.Version != sys.BaseService.Version ||
                    KeepAliveRestult.SystemConfig.PaySubscribe.Version != sys.PaySubscribe.Version ||
                    KeepAliveRestult.SystemConfig.PayTypes.Version != sys.PayTypes.Version ||
                    KeepAliveRestult.SystemConfig.Sso.Version != sys.Sso.Version ||
                    KeepAliveRestult.SystemConfig.UserIdentity.Version != sys.UserIdentity.Version ||
                    KeepAliveRestult.SystemConfig.PushingService.Version != sys.PushingService.Version ||
                    CheckCooperatePlatformsVersion(KeepAliveRestult, sys))
                {

                    AppCommand sysConfigAppCommand_up = new AppCommand(this,
                                ClientCommandID.SYNC_SYSTEM_CONFIG, AppCommandArgs.Empty);
                    _clientCtrlr.Send(sysConfigAppCommand_up);
                }

                // The three refresh checks are independent, so one keep-alive can make several
                // receivers fetch again.
                if (CheckFunctionUpdate(KeepAliveRestult))
                {
                    _fncDataReceiver.GetFunctionData();
                }

                if (CheckAdverstiseUpdate(KeepAliveRestult))
                {
                    _adverstiseReceiver.GetAdvertise();
                }

                if (CheckSimpleInfoUpdate(KeepAliveRestult))
                {
                    _simpleInfoReceiver.GetSimpleInfo();
                }

                if (!_sendCheckResource)
                {
                    _sendCheckResource = true;
                    AppCommand appCmdCheckLocalResource = new AppCommand(this, AppCommandID.CheckLocalResource, AppCommandArgs.Empty);
                    _clientCtrlr.Send(appCmdCheckLocalResource);
                }
            }
            catch (Exception exp)
            {
                // Any failure is only logged; the remaining steps are skipped, but Excute still
                // completes the command.
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Returns true if no simple information is held locally yet. Otherwise it returns true
        /// only when the keep-alive carries a simple-info block whose version differs from the
        /// local one.
        /// </summary>
        private bool CheckSimpleInfoUpdate(Result res)
        {
            if (_simpleInfoReceiver.SimpleInformations.SimpleInformations == null)
            {
                return true;
            }

            if (res.InfoPushingService.SimpleInfomations != null
                && (_simpleInfoReceiver.SimpleInformations.SimpleInformations == null || res.InfoPushingService.SimpleInfomations.Version != _simpleInfoReceiver.SimpleInformations.SimpleInformations.Version))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if no advertise data is held locally. Otherwise it checks the icon-tray,
        /// side-window and status-bar sections in turn and returns true at the first one the
        /// keep-alive carries that is missing locally or has a different version.
        /// </summary>
        private bool CheckAdverstiseUpdate(Result res)
        {
            if (_adverstiseReceiver.Advertise.Infomations == null)
            {
                return true;
            }

            if (res.InfoPushingService.Infomations.IconTrayInfos != null
                && (_adverstiseReceiver.Advertise.Infomations.IconTrayInfos == null ||
                res.InfoPushingService.Infomations.IconTrayInfos.Version != _adverstiseReceiver.Advertise.Infomations.IconTrayInfos.Version))
            {
                return true;
            }

            if (res.InfoPushingService.Infomations.SideWindowInfos != null
                && (_adverstiseReceiver.Advertise.Infomations.SideWindowInfos == null ||
                res.InfoPushingService.Infomations.SideWindowInfos.Version != _adverstiseReceiver.Advertise.Infomations.SideWindowInfos.Version))
            {
                return true;
            }

            if (res.InfoPushingService.Infomations.StatusBarInfos != null
                && (_adverstiseReceiver.Advertise.Infomations.StatusBarInfos == null ||
                res.InfoPushingService.Infomations.StatusBarInfos.Version != _adverstiseReceiver.Advertise.Infomations.StatusBarInfos.Version))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if no function data is held locally. Otherwise, for each of the types
        /// "channel", "tab" and "tool", it returns true when the keep-alive lists that type and the
        /// local list lacks it or holds another version. Types missing from the keep-alive never
        /// trigger a refetch.
        /// </summary>
        private bool CheckFunctionUpdate(Result res)
        {
            if (_fncDataReceiver.FunctionData.Functions == null)
            {
                return true;
            }

            if (GetKeepAliveFunctionByName(res.FuncPushingService.Functions.Functions, "channel") != null
                && (GetFunctionFunctionByName(_fncDataReceiver.FunctionData.Functions.Functions, "channel") == null || GetKeepAliveFunctionByName(res.FuncPushingService.Functions.Functions, "channel").Version != GetFunctionFunctionByName(_fncDataReceiver.FunctionData.Functions.Functions, "channel").Version))
            {
                return true;
            }

            if (GetKeepAliveFunctionByName(res.FuncPushingService.Functions.Functions, "tab") != null
                && (GetFunctionFunctionByName(_fncDataReceiver.FunctionData.Functions.Functions, "tab") == null || GetKeepAliveFunctionByName(res.FuncPushingService.Functions.Functions, "tab").Version != GetFunctionFunctionByName(_fncDataReceiver.FunctionData.Functions.Functions, "tab").Version))
            {
                return true;
            }

            if (GetKeepAliveFunctionByName(res.FuncPushingService.Functions.Functions, "tool") != null
                && (GetFunctionFunctionByName(_fncDataReceiver.FunctionData.Functions.Functions, "tool") == null || GetKeepAliveFunctionByName(res.FuncPushingService.Functions.Functions, "tool").Version != GetFunctionFunctionByName(_fncDataReceiver.FunctionData.Functions.Functions, "tool").Version))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Linear search that returns the first element whose Type equals name (ordinal string ==),
        /// or null for no match or an empty list.
        /// </summary>
        private global::Brinovik.Platform.Share.GaldeVel.KeepAlive.Response.Function GetKeepAliveFunctionByName(FunctionCollection list, string name)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Type == name)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Same search over the GetFunctions response list, which has a different element type.
        /// </summary>
        private global::Brinovik.Platform.Share.GaldeVel.GetFunctions.Response.Function GetFunctionFunctionByName(global::Brinovik.Platform.Share.GaldeVel.GetFunctions.Response.FunctionCollection list, string name)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Type == name)
                {
                    return list[i];
                }
            }
            return null;
        }

        private void RegisterCmd()
        {
            // Only 4018 is registered, and it is the only id Excute acts on.
            _clientCtrlr.RegisterCmdSyncHandler(new uint[] { 4018u }, this);
        }

        void ICommandHandler.Excute(AppCommand appCmd)
        {
            uint cmdId = appCmd.CommandID;
            switch (cmdId)
            {
                case 4018u:
                    this.CheckKeepAliveResult(appCmd);
                    break;
                default:
                    break;
            }
            // Complete runs for every id, after processing; because CheckKeepAliveResult catches
            // its own exceptions, it is reached even when processing fails.
            appCmd.Complete();
        }


    }
}

/*
 * Answers two asynchronous client commands by posting a description of this client to the
 * configured update service and reading back an XML result. Initialize stores the controller and
 * registers both command ids with it, so it must run before any command is dispatched. Excute
 * routes each command by id, then completes it. GetUpdateInfo turns every returned file entry into
 * typed lists for patches, plugins, skins, software and client builds. CheckForceUpdate reports
 * only whether any client, patch or skin entry is marked forced.
 */
using System;
using System.Drawing;
using System.IO;
using VelleRa.Base;
using VelleRa.Common;
using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request;
using Plugin = Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request.Plugin;
using ClientUpdate = Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request.ClientUpdate;
using File = Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response.File;
using Result = Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response.Result;

namespace VelleRa
{
    internal class LiveUpdateStack:ICommandHandler
    {
        /// <summary>
        /// The same constants are used both to register with the controller and to pick the handler
        /// in Excute, so the two stay in step.
        /// </summary>
        private const uint Cmd_GetUpdateInfo = 12001;
        private const uint Cmd_CheckForceUpdate = 12035;

        /// <summary>
        /// Assigned only by Initialize; RegisterCmd and nothing else here dereferences it.
        /// </summary>
        private PrimaryController _ctrller;

        public void Initialize(PrimaryController clientCtrlr)
        {
            _ctrller = clientCtrlr;
            // Registration uses _ctrller, so the assignment above has to come first.
            RegisterCmd();
        }

        private void RegisterCmd()
        {
			// 获取软件升级信息
            _ctrller.RegisterCmdAsyncHandler(new uint[] { Cmd_GetUpdateInfo }, this);
            //强制升级检查
            _ctrller.RegisterCmdAsyncHandler(new uint[] { Cmd_CheckForceUpdate }, this);
        }

        //软件升级检查
        private void GetUpdateInfo(AppCommand cmd)
        {
            try
            {
                Request request = new Request();
                // The null checks create Client and UpdateList only if the Request constructor
                // left them unset, so values it supplies are kept.
                if (request.Client == null)
                {
                    request.Client = new Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request.Client();
                }
                request.Client.EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                request.Client.EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                request.Client.OsVersion =ClientConfigrationMgr.Instance.ClientSettingMgr.OsVersion.ToString();
                request.Client.Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                request.Client.Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;

                if (request.UpdateList == null)
                {
                    request.UpdateList = new Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request.UpdateList();
                }
                // Each of the five categories gets a fresh empty section in the request; these are
                // the same five the response is read from below.
                request.UpdateList.Patch = new Patch();
                request.UpdateList.Plugin = new Plugin();
                request.UpdateList.Skin = new Skin();
                request.UpdateList.Software = new Software();
                request.UpdateList.ClientUpdate = new ClientUpdate();

                // This call sends the global cookie, whereas CheckForceUpdate sends null. Any
                // exception from the request or from Load below lands in the catch, which reports
                // code "0".
                Stream sm = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.BaseService.UpdateService.Url,VelleRaStack.GlobeCookie, request.Document);
                UpdateInfos infos = new UpdateInfos();
                Result result = new Result();
                result.Load(sm);
                // A non-"200" code is passed back as "code" with no "res" entry, so callers must
                // check the code before reading results.
                if (result.Code != "200")
                {
                    cmd.AddData("code", result.Code);
                    return;
                }
                if (result.UpdateList.ClientUpdate != null)
                {
                    foreach (File file in result.UpdateList.ClientUpdate.Files)
                    {
                        UpdateClientInfo client = new UpdateClientInfo
                        {
                            Description = file.Description,
                            Force = bool.Parse(file.Force),
                            Name = file.Name,
                            Size = file.Size,
                            Uri = file.Uri
                        };
                        infos.UpdateClientInfoList.Add(client);
                    }
                }
                if (result.UpdateList.Patch != null)
                {
                    foreach (File file in result.UpdateList.Patch.Files)
                    {
                        UpdatePatchInfo patch = new UpdatePatchInfo
                        {
                            Description = file.Description,
                            Force = Convert.ToBoolean(file.Force),
                            Name = file.Name,
                            PatchLevel = int.Parse(file.PatchLevel),
                            Size = file.Size,
                            Uri = file.Uri
                        };
                        infos.UpdatePatchInfoList.Add(patch);
                    }
                }
                if (result.UpdateList.Plugin != null)
                {
                    foreach (File file in result.UpdateList.Plugin.Files)
                    {
                        UpdatePlugInInfo plugin = new UpdatePlugInInfo
                        {
                            Description = file.Description,
                            Name = file.Name,
                            Size = file.Size,
                            Uri = file.Uri
                        };
                        infos.UpdatePlugInInfoList.Add(plugin);
                    }
                }
                if (result.UpdateList.Skin != null)
                {
                    foreach (File file in result.UpdateList.Skin.Files)
                    {
                      UpdateSkinsInfo skin = new UpdateSkinsInfo
                        {
                            Description = file.Description,
                            Force = bool.Parse(file.Force),
                            Name = file.Name,
                            PreviewImage =GetPreviewImage(file.PreviewImage),
                            Size = file.Size,
                            Uri = file.Uri
                        };
                        infos.UpdateSkinsInfoList.Add(skin);
                    }
                }
                if (result.UpdateList.Software != null)
                {
                    foreach (File file in result.UpdateList.Software.Files)
                    {
                       UpdateSoftwareInfo software = new UpdateSoftwareInfo
                        {
                            Description = file.Description,
                            Name = file.Name,
                            Size = file.Size,
                            Supplier = file.Supplier,
                            Uri = file.Uri
                        };
                        infos.UpdateSoftwareInfoList.Add(software);
                    }
                }
                // Only this success path adds both "code" ("200") and "res", where "res" holds the
                // filled UpdateInfos.
                cmd.AddData("code", result.Code);
                cmd.AddData("res",infos);
            }
            catch (Exception ex)
            {
                // A failure is reported as code "0" with no "res", which is distinct from any
                // server code.
                cmd.AddData("code","0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Decodes a base64 string into an image. For example, an empty string decodes to a
        /// zero-length buffer and returns null, while null or malformed base64 throws and
        /// propagates to the caller's catch.
        /// </summary>
        private Image GetPreviewImage(string str)
        {
           byte[]buffer= Convert.FromBase64String(str);
            if (buffer.Length <= 0)
            {
                return null;
            }
            // The stream is left open because Image.FromStream needs its source stream for as long
            // as the image is in use.
            MemoryStream ms = new MemoryStream(buffer);
            return Image.FromStream(ms);
        }

        /// <summary>
        /// 强制升级检查
        /// </summary>
        /// <param name="cmd"></param>
        private void CheckForceUpdate(AppCommand cmd)
        {
            try
            {
                Request request = new Request();
                if (request.Client == null)
                {
                    request.Client = new Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request.Client();
                }
                request.Client.EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                request.Client.EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                request.Client.OsVersion = ClientConfigrationMgr.Instance.ClientSettingMgr.OsVersion.ToString();
                request.Client.Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                request.Client.Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;

                if (request.UpdateList == null)
                {
                    request.UpdateList = new Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request.UpdateList();
                }
                request.UpdateList.Patch = new Patch();
                request.UpdateList.Plugin = new Plugin();
                request.UpdateList.Skin = new Skin();
                request.UpdateList.Software = new Software();
                request.UpdateList.ClientUpdate = new ClientUpdate();
                // A null stream means no response was read, and it is reported as not forced.
                Stream sm = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.BaseService.UpdateService.Url, null, request.Document);
                if (sm == null)
                {
                    cmd.AddData("res", false);
                    return;
                }
                UpdateInfos infos = new UpdateInfos();
                Result result = new Result();
                result.Load(sm);
                if (result.Code != "200")
                {
                    cmd.AddData("res", false);
                    return;
                }
                #region 强制更新
                // Client, patch and skin entries are checked in that order, and the first forced
                // entry returns true at once. Plugin and software entries are never checked here.
                if (result.UpdateList != null && result.UpdateList.ClientUpdate != null)
                {
                    foreach (File file in result.UpdateList.ClientUpdate.Files)
                    {
                        // Convert.ToBoolean reads null as false, but text such as "yes" throws.
                        // That exception is caught and the method then answers false.
                        if (Convert.ToBoolean(file.Force))
                        {
                            cmd.AddData("res", true);
                            return;
                        }
                    }
                }
                if (result.UpdateList != null && result.UpdateList.Patch != null)
                {
                    foreach (File file in result.UpdateList.Patch.Files)
                    {
                        if (Convert.ToBoolean(file.Force))
                        {
                            cmd.AddData("res", true);
                            return;
                        }
                    }
                }
                if (result.UpdateList != null && result.UpdateList.Skin != null)
                {
                    foreach (File file in result.UpdateList.Skin.Files)
                    {
                        if (Convert.ToBoolean(file.Force))
                        {
                            cmd.AddData("res", true);
                            return;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // After a failure, control falls through to the final line, so the caller still
                // receives a "res" value.
                BrinovikTrace.Error(ex.ToString());
            }
            // This line is reached when no checked entry is forced or when an exception was
            // caught. Paths that answered earlier have already returned, so "res" is added once.
            cmd.AddData("res", false);
        }
        /// <summary>
        /// Unknown command ids match no case and are completed without data. If an exception
        /// reaches the catch, Complete is skipped for that command.
        /// </summary>
        void ICommandHandler.Excute(AppCommand cmd)
        {
            try
            {
                switch (cmd.CommandID)
                {
                    case Cmd_GetUpdateInfo:
                        GetUpdateInfo(cmd);
                        break;
                    case Cmd_CheckForceUpdate:
                        CheckForceUpdate(cmd);
                        break;
                }
                cmd.Complete();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}

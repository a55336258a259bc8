/*
 * Checks for live updates on a new thread started by Check. The thread first sends a system-config
 * request to the config server to learn the update service URL. It then sends a request describing
 * this client to that URL and turns each returned client update, patch, plugin, skin and software
 * entry into an item in the matching UpdateInfos list. The outcome is delivered only through
 * LiveUpdateCheckComplete, raised on that worker thread. A thrown exception, a non-200 code or an
 * empty update URL is reported to subscribers as null infos with a server error message.
 */
using System;
using System.IO;
using VelleRa.Base;
using VelleRa.Common;
using Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request;
using Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response;

namespace Brinovik.LiveUpdater
{
    public class LiveUpdateChecker
    {
        #region Field

        /// <summary>
        /// Set once by the constructor and only read afterwards; sent both in the config request
        /// and in the update request.
        /// </summary>
        private string _editionType;
        private string _endpointId;
        private string _region;
        private string _version;
        private string _configServer;

        #endregion

        #region Event

        #region LiveUpdateCheckComplete

        /// <summary>
        /// Handlers run on the thread that Check starts, not on the thread that called Check.
        /// </summary>
        public event EventHandler<LiveUpdateCheckCompleteEventArgs> LiveUpdateCheckComplete;

        #endregion

        #endregion

        #region Construction

        /// <summary>
        /// Stores the values without checking them; configServer is the address that GetUpdateUrl
        /// sends its config request to.
        /// </summary>
        public LiveUpdateChecker(string editionType, string endpointId, string region, string version, string configServer)
        {
            _editionType = editionType;
            _endpointId = endpointId;
            _region = region;
            _version = version;
            _configServer = configServer;
        }

        #endregion

        #region Method

        /// <summary>
        /// Returns at once. Each call starts a separate thread, and a new Thread is a foreground
        /// thread by default, so the process stays alive until that check finishes.
        /// </summary>
        public void Check()
        {
            System.Threading.Thread thread = new System.Threading.Thread(GetUpdateInfo);
            thread.Start();
        }

        /// <summary>
        /// Fetches the update URL, sends the update request and parses the reply. Every exit either
        /// returns after raising the event or falls through to the error block at the end.
        /// </summary>
        private void GetUpdateInfo()
        {
            try
            {
                // A config reply without the update service throws here and is reported below as a
                // server error.
                string updateServer = GetUpdateUrl();

                // An empty URL is only reported when someone is subscribed.
                if (string.IsNullOrEmpty(updateServer) && LiveUpdateCheckComplete != null)
                {
                    LiveUpdateCheckCompleteEventArgs args = new LiveUpdateCheckCompleteEventArgs(null, "服务器错误");
                    this.LiveUpdateCheckComplete(this, args);
                    return;
                }

                Request request = new Request();

                // A freshly built Request may have no Client, so one is created before its fields
                // are set.
                if (request.Client == null)
                {
                    request.Client = new Platform.Share.GaldeVel.LiveUpdate.Request.Client();
                }
                request.Client.EditionType = _editionType;
                request.Client.EndpointId = _endpointId;
                // Sends major * 100 + minor, so Windows 6.1 is sent as "601".
                request.Client.OsVersion = GetOsVersion().ToString();
                request.Client.Region = _region;
                request.Client.Version = _version;

                if (request.UpdateList == null)
                {
                    request.UpdateList = new Platform.Share.GaldeVel.LiveUpdate.Request.UpdateList();
                }
                // Each category section of the request is replaced with a new, empty object before
                // the document is sent.
                request.UpdateList.Patch = new Platform.Share.GaldeVel.LiveUpdate.Request.Patch();
                request.UpdateList.Plugin = new Platform.Share.GaldeVel.LiveUpdate.Request.Plugin();
                request.UpdateList.Skin = new Platform.Share.GaldeVel.LiveUpdate.Request.Skin();
                request.UpdateList.Software = new Platform.Share.GaldeVel.LiveUpdate.Request.Software();
                request.UpdateList.ClientUpdate = new Platform.Share.GaldeVel.LiveUpdate.Request.ClientUpdate();

                // The XML document built above is sent to the URL returned by GetUpdateUrl.
                Stream responseStream = HttpClient.GetXmlStream(updateServer, null, request.Document);
                UpdateInfos updateInfos = new UpdateInfos();
                Result result = new Result();
                result.Load(responseStream);
                // The code is compared as a string. Any value other than "200" leaves the try
                // block and ends in the server error report below.
                if (result.Code == "200")
                {
                    // Guarantees a non-null UpdateList, so the per-category null checks below
                    // cannot throw on it.
                    if (result.UpdateList == null)
                    {
                        result.UpdateList = new Platform.Share.GaldeVel.LiveUpdate.Response.UpdateList();
                    }

                    if (result.UpdateList.ClientUpdate != null)
                    {
                        foreach (var item in result.UpdateList.ClientUpdate.Files)
                        {
                            UpdateClientInfo clientInfo = new UpdateClientInfo();
                            clientInfo.Description = item.Description;
                            // true.ToString() is "True" and the comparison ignores case, so "true"
                            // and "TRUE" both match. Null or any other text gives false.
                            if (string.Equals(item.Force, true.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                clientInfo.Force = true;
                            }
                            else
                            {
                                clientInfo.Force = false;
                            }
                            clientInfo.Name = item.Name;
                            clientInfo.Size = item.Size;
                            clientInfo.Uri = item.Uri;
                            clientInfo.Version = item.Version;
                            // VersionDescription is filled from the entry's EditionType.
                            clientInfo.VersionDescription = item.EditionType;
                            updateInfos.UpdateClientInfoList.Add(clientInfo);
                        }
                    }

                    if (result.UpdateList.Patch != null)
                    {
                        foreach (var item in result.UpdateList.Patch.Files)
                        {
                            UpdatePatchInfo patchInfo = new UpdatePatchInfo();
                            patchInfo.Description = item.Description;
                            if (string.Equals(item.Force, true.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                patchInfo.Force = true;
                            }
                            else
                            {
                                patchInfo.Force = false;
                            }
                            patchInfo.Name = item.Name;
                            // int.Parse throws on a missing or non-numeric PatchLevel. That aborts
                            // the whole check as a server error and discards the entries already
                            // collected.
                            patchInfo.PatchLevel = int.Parse(item.PatchLevel);
                            patchInfo.Size = item.Size;
                            patchInfo.Uri = item.Uri;
                            patchInfo.Version = item.Version;
                            updateInfos.UpdatePatchInfoList.Add(patchInfo);
                        }
                    }

                    if (result.UpdateList.Plugin != null)
                    {
                        foreach (var item in result.UpdateList.Plugin.Files)
                        {
                            UpdatePlugInInfo plugInInfo = new UpdatePlugInInfo();
                            plugInInfo.Description = item.Description;
                            plugInInfo.Name = item.Name;
                            plugInInfo.Size = item.Size;
                            plugInInfo.Uri = item.Uri;
                            plugInInfo.Version = item.Version;
                            updateInfos.UpdatePlugInInfoList.Add(plugInInfo);
                        }
                    }

                    if (result.UpdateList.Skin != null)
                    {
                        foreach (var item in result.UpdateList.Skin.Files)
                        {
                            UpdateSkinsInfo skinInfo = new UpdateSkinsInfo();
                            skinInfo.Description = item.Description;
                            if (string.Equals(item.Force, true.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                skinInfo.Force = true;
                            }
                            else
                            {
                                skinInfo.Force = false;
                            }
                            skinInfo.Name = item.Name;
                            // A bad or missing image only gives a null PreviewImage;
                            // GetPreviewImage logs the error and does not abort the check.
                            skinInfo.PreviewImage = GetPreviewImage(item.PreviewImage);//图片
                            skinInfo.Size = item.Size;
                            skinInfo.Uri = item.Uri;
                            skinInfo.Version = item.Version;
                            updateInfos.UpdateSkinsInfoList.Add(skinInfo);
                        }
                    }

                    if (result.UpdateList.Software != null)
                    {
                        foreach (var item in result.UpdateList.Software.Files)
                        {
                            UpdateSoftwareInfo softwareInfo = new UpdateSoftwareInfo();
                            softwareInfo.Description = item.Description;
                            softwareInfo.Name = item.Name;
                            softwareInfo.Size = item.Size;
                            softwareInfo.Supplier = item.Supplier;
                            softwareInfo.Uri = item.Uri;
                            softwareInfo.Version = item.Version;
                            updateInfos.UpdateSoftwareInfoList.Add(softwareInfo);
                        }
                    }

                    // Success path: the infos are delivered even when every list is empty.
                    if(LiveUpdateCheckComplete != null)
                    {
                        LiveUpdateCheckCompleteEventArgs args = new LiveUpdateCheckCompleteEventArgs(updateInfos);
                        this.LiveUpdateCheckComplete(this, args);
                    }
                    // Returning here skips the error block, so a successful check does not also
                    // raise the error event.
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any failure while asking the config server, building the request or reading the
                // response is only logged; the block below then reports it as a server error.
                BrinovikTrace.Error(ex.ToString());
            }

            {
                // Reached after a logged exception or a non-200 reply code.
                if (LiveUpdateCheckComplete != null)
                {
                    LiveUpdateCheckCompleteEventArgs args = new LiveUpdateCheckCompleteEventArgs(null, "服务器错误");
                    this.LiveUpdateCheckComplete(this, args);
                }
            }
        }

        /// <summary>
        /// 图片字符串转Image
        /// </summary>
        /// <param name="str">bash64字符串</param>
        /// <returns></returns>
        private System.Drawing.Image GetPreviewImage(string str)
        {
            // A null string makes FromBase64String throw, which is caught here and gives null. An
            // empty string decodes to zero bytes, which the length check turns into null.
            try
            {
                //将Base64字符串转换为字节数组
                byte[] bytePhoto = Convert.FromBase64String(str);
                if (bytePhoto.Length <= 0)
                {
                    return null;
                }
                // The stream is not disposed because Image.FromStream needs it to stay open for as
                // long as the image is used.
                MemoryStream stream = new MemoryStream(bytePhoto);
                return System.Drawing.Image.FromStream(stream);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return null;
        }

        private int GetOsVersion()
        {
            Version version = Environment.OSVersion.Version;
            // For example, 10.0 gives 1000 and 6.3 gives 603.
            return version.Major * 100 + version.Minor;
        }

        /// <summary>
        /// Asks the config server for the system configuration and returns the update service URL.
        /// Returns null when the reply cannot be parsed or its code is not "200".
        /// </summary>
        private string GetUpdateUrl()
        {
            // The request asks for each service section, and each section carries an empty
            // Version.
            Platform.Share.GaldeVel.GetSystemConfig.Request.Request result = new Platform.Share.GaldeVel.GetSystemConfig.Request.Request();

            result.Client = new Platform.Share.GaldeVel.GetSystemConfig.Request.Client();
            result.Client.EditionType = _editionType;
            result.Client.EndpointId = _endpointId;
            result.Client.Region = _region;
            result.Client.Version = _version;

            result.SystemConfig = new Platform.Share.GaldeVel.GetSystemConfig.Request.SystemConfig();
            result.SystemConfig.BaseService = new Platform.Share.GaldeVel.GetSystemConfig.Request.BaseService();
            result.SystemConfig.PushingService = new Platform.Share.GaldeVel.GetSystemConfig.Request.PushingService();
            result.SystemConfig.UserData = new Platform.Share.GaldeVel.GetSystemConfig.Request.UserData();
            result.SystemConfig.UserIdentity = new Platform.Share.GaldeVel.GetSystemConfig.Request.UserIdentity();
            result.SystemConfig.Sso = new Platform.Share.GaldeVel.GetSystemConfig.Request.Sso();
            result.SystemConfig.PaySubscribe = new Platform.Share.GaldeVel.GetSystemConfig.Request.PaySubscribe();
            result.SystemConfig.PayTypes = new Platform.Share.GaldeVel.GetSystemConfig.Request.PayTypes();
            result.SystemConfig.CooperatePlatforms = new Platform.Share.GaldeVel.GetSystemConfig.Request.CooperatePlatforms();

            result.SystemConfig.BaseService.Version = string.Empty;
            result.SystemConfig.PushingService.Version = string.Empty;
            result.SystemConfig.PaySubscribe.Version = string.Empty;
            result.SystemConfig.PayTypes.Version = string.Empty;
            result.SystemConfig.Sso.Version = string.Empty;
            result.SystemConfig.UserData.Version = string.Empty;
            result.SystemConfig.UserIdentity.Version = string.Empty;
            result.SystemConfig.CooperatePlatforms.Version = string.Empty;

            // This call is outside the try block below, so a network failure propagates to the
            // catch block in GetUpdateInfo rather than returning null.
            Stream responseStream = HttpClient.GetXmlStream(_configServer, null, result.Document);
            Platform.Share.GaldeVel.GetSystemConfig.Response.Result item = new Platform.Share.GaldeVel.GetSystemConfig.Response.Result();
            try
            {
                item.Load(responseStream);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                // Returning null here makes GetUpdateInfo report an empty URL as a server error.
                return null;
            }
            if (item.Code == "200")
            {
                // Any missing section along this chain throws a NullReferenceException, which the
                // catch block in GetUpdateInfo handles.
                return item.SystemConfig.BaseService.UpdateService.Url;
            }
            return null;
        }

        #endregion
    }
}

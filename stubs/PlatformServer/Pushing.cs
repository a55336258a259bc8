// Part of the platform stand-in (see PlatformServer.cs): what the platform pushes, read from the
// data folder on each request. Tools, tabs and channels (functions.xml), adverts
// (informations.xml), simple information (simpleinformations.xml), resource packages (res\<uri>\,
// zipped when asked for), the live-update list (liveupdate.xml), plus the visit statistics and
// the redirect that counts visits.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using FunReq = Brinovik.Platform.Share.GaldeVel.GetFunctions.Request;
using Fun = Brinovik.Platform.Share.GaldeVel.GetFunctions.Response;
using InfoReq = Brinovik.Platform.Share.GaldeVel.GetInfomations.Request;
using Info = Brinovik.Platform.Share.GaldeVel.GetInfomations.Response;
using SimpleReq = Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request;
using Simple = Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response;
using ResourceReq = Brinovik.Platform.Share.GaldeVel.GetResource.Request;
using UpdateReq = Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request;
using Update = Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response;
using StatReq = Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request;
using Stat = Brinovik.Platform.Share.GaldeVel.SendUserInfo.Response;

namespace PlatformServer
{
    public partial class PlatformServer
    {
        private const string FunctionsFile = "functions.xml";
        private const string InformationsFile = "informations.xml";
        private const string SimpleInformationsFile = "simpleinformations.xml";
        private const string LiveUpdateFile = "liveupdate.xml";

        /// <summary>The multipart header that names the resource a part holds.</summary>
        private const string ResourceIdHeader = "x-resource-id";

        private void AddPushingRoutes()
        {
            _routes["/push/functions"] = GetFunctions;
            _routes["/push/informations"] = GetInfomations;
            _routes["/push/simpleinformations"] = GetSimpleInfomations;
            _routes["/resource"] = GetResource;
            _routes["/liveupdate"] = GetLiveUpdate;
            _routes["/stat"] = SendUserInfo;
            _routes["/redirect"] = RedirectVisit;
        }

        /// <summary>Each function list (tool, tab, channel) whose version differs from the one asked with.</summary>
        private void GetFunctions(Call call)
        {
            FunReq.Request request = call.Read<FunReq.Request>();
            Fun.Result held = LoadData<Fun.Result>(FunctionsFile);
            Fun.Result result = new Fun.Result();
            result.Code = "200";
            result.Functions = new Fun.Functions();
            if (held.Functions != null)
            {
                foreach (Fun.Function function in held.Functions.Functions)
                {
                    if (AskedVersion(request, function.Type) != function.Version)
                    {
                        result.Functions.Functions.Add(function);
                    }
                }
            }
            call.Reply(result);
        }

        private static string AskedVersion(FunReq.Request request, string type)
        {
            if (request.Functions != null)
            {
                foreach (FunReq.Function function in request.Functions.Functions)
                {
                    if (function.Type == type)
                    {
                        return function.Version;
                    }
                }
            }
            return null;
        }

        /// <summary>Each advert list (side window, status bar, tray) whose version differs from the one asked with.</summary>
        private void GetInfomations(Call call)
        {
            InfoReq.Infomations asked = call.Read<InfoReq.Request>().Infomations ?? new InfoReq.Infomations();
            Info.Infomations held = LoadData<Info.Result>(InformationsFile).Infomations ?? new Info.Infomations();
            Info.Result result = new Info.Result();
            result.Code = "200";
            result.Infomations = new Info.Infomations();
            if (held.SideWindowInfos != null && (asked.SideWindowInfos == null || asked.SideWindowInfos.Version != held.SideWindowInfos.Version))
            {
                result.Infomations.SideWindowInfos = held.SideWindowInfos;
            }
            if (held.StatusBarInfos != null && (asked.StatusBarInfos == null || asked.StatusBarInfos.Version != held.StatusBarInfos.Version))
            {
                result.Infomations.StatusBarInfos = held.StatusBarInfos;
            }
            if (held.IconTrayInfos != null && (asked.IconTrayInfos == null || asked.IconTrayInfos.Version != held.IconTrayInfos.Version))
            {
                result.Infomations.IconTrayInfos = held.IconTrayInfos;
            }
            call.Reply(result);
        }

        private void GetSimpleInfomations(Call call)
        {
            call.Read<SimpleReq.Request>();
            Simple.Result result = LoadData<Simple.Result>(SimpleInformationsFile);
            result.Code = "200";
            call.Reply(result);
        }

        /// <summary>
        /// A multipart body with one part for each resource asked for that the data folder holds:
        /// the folder res\&lt;uri&gt;\ zipped (its XML files with "{server}" replaced), named by
        /// the x-resource-id header.
        /// </summary>
        private void GetResource(Call call)
        {
            ResourceReq.Request request = call.Read<ResourceReq.Request>();
            string boundary = "platform-" + Guid.NewGuid().ToString("N");
            using (MemoryStream body = new MemoryStream())
            {
                if (request.Resources != null)
                {
                    foreach (ResourceReq.Resource resource in request.Resources.Resources)
                    {
                        string folder = Path.Combine(Path.Combine(_dataFolder, "res"), resource.Uri ?? string.Empty);
                        if (string.IsNullOrEmpty(resource.Uri) || resource.Uri.Contains("..") || !Directory.Exists(folder))
                        {
                            continue;
                        }
                        byte[] zip = Zip(folder);
                        Write(body, "--" + boundary + "\r\nContent-Type: application/zip\r\n"
                            + ResourceIdHeader + ": " + resource.Uri + "\r\nContent-Length: " + zip.Length + "\r\n\r\n");
                        body.Write(zip, 0, zip.Length);
                        Write(body, "\r\n");
                    }
                }
                Write(body, "--" + boundary + "--\r\n");
                call.Bytes(body.ToArray(), "multipart/mixed; boundary=" + boundary);
            }
        }

        private static void Write(Stream stream, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        private byte[] Zip(string folder)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                    {
                        string name = file.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
                        byte[] data = File.ReadAllBytes(file);
                        if (file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                        {
                            data = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(data).Replace("{server}", BaseUrl));
                        }
                        using (Stream entry = archive.CreateEntry(name).Open())
                        {
                            entry.Write(data, 0, data.Length);
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The update list of the data folder, less the client updates and patches that are not
        /// newer than the client's version; plug-ins, skins and software as listed.
        /// </summary>
        private void GetLiveUpdate(Call call)
        {
            Version asked = new Version(call.Read<UpdateReq.Request>().Client.Version);
            Update.Result result = LoadData<Update.Result>(LiveUpdateFile);
            result.Code = "200";
            if (result.UpdateList == null)
            {
                result.UpdateList = new Update.UpdateList();
            }
            if (result.UpdateList.ClientUpdate != null)
            {
                result.UpdateList.ClientUpdate.Files.RemoveAll(file => new Version(file.Version) <= asked);
            }
            if (result.UpdateList.Patch != null)
            {
                result.UpdateList.Patch.Files.RemoveAll(file => new Version(file.Version) <= asked);
            }
            call.Reply(result);
        }

        private void SendUserInfo(Call call)
        {
            call.Read<StatReq.Request>();
            Stat.Result result = new Stat.Result();
            result.Code = "200";
            call.Reply(result);
        }

        /// <summary>The visit-counting redirect: on to the address in _aru.</summary>
        private void RedirectVisit(Call call)
        {
            string target = call.Request.QueryString["_aru"];
            if (string.IsNullOrEmpty(target))
            {
                call.Status(404);
                return;
            }
            call.Redirect(target);
        }
    }
}

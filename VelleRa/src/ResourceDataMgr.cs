/*
 * Fetches resources that are missing locally. Each id maps to a folder under the common user data
 * directory's res folder, and only ids without that folder go to the primary controller in one
 * GetResource command. Each part of the multipart reply is written to disk and decompressed, and
 * its compressed copy is then deleted. Initialize must run before any call that reaches Send.
 */
using System;
using System.IO;
using System.Collections.Generic;

using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa
{
	public class ResourceDataMgr
	{
        /// <summary>
        /// Header on each multipart item that carries its resource id; the id becomes the saved
        /// file's name.
        /// </summary>
        private static readonly string ResourceId = "x-resource-id";

        PrimaryController _primaryCtrlr;
		public void Initialize(PrimaryController primaryCtrlr)
		{
            _primaryCtrlr = primaryCtrlr;
		}

        public bool DownloadResource(string guid)
        {
            // An existing folder counts as already downloaded, so no request is sent.
            string filePath = ClientStaticDefine.CommonUserDataDirectory + "\\" + "res" + "\\" + guid;
            if (Directory.Exists(filePath))
            {
                return true;
            }

            List<string> uriList = new List<string>();
            uriList.Add(guid);
            return DownloadResource(uriList);
        }

        public bool DownloadResource(List<string> uris)
        {
            if (uris.Count <= 0)
            {
                return true;
            }

            string filePath = ClientStaticDefine.CommonUserDataDirectory + "\\" + "res" + "\\";
            List<string> newUris = new List<string>();
            for (int i = 0; i < uris.Count; i++)
            {
                if (!Directory.Exists(filePath + uris[i] ))
                {
                    newUris.Add(uris[i]);
                }
            }

            if (newUris.Count == 0)
            {
                return true;
            }

            AppCommandArgs args = new AppCommandArgs();
            args.AddData("urilist", newUris);
            AppCommand cmd = new AppCommand(this, CommandID.GetResource, args);
            // The reply is read from the same command once Send returns; a null res value makes
            // the handler return without writing anything.
            _primaryCtrlr.Send(cmd);
            GetResourceListComplete((HttpMultiPartBody)cmd.GetData("res"));
            return true;
        }

        private void GetResourceListComplete(HttpMultiPartBody body)
        {
            // One try wraps the whole loop, so an exception from one part stops every part after
            // it.
            try
            {
                if (body == null)
                {
                    return;
                }

                foreach (HttpMultiPartItem item in body.Items)
                {
                    string resId = item.Headers[ResourceDataMgr.ResourceId];
                    // Ids holding path separators, such as sub/x, and the names . or .. are logged
                    // and skipped instead of being turned into a path.
                    if (!IsPlainFileName(resId))
                    {
                        BrinovikTrace.Error("Invalid resource id: " + resId);
                        continue;
                    }
                    string fullPath = FileUtil.GetResFileName(resId);
                    // SaveToLocal logs and swallows its own errors, so decompression still runs
                    // after a failed write.
                    SaveToLocal(item.Buffer, fullPath);
                    FileUtil.DecompressFile(fullPath);
                    FileUtil.DeleteFile(fullPath);
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && name != "."
                && name != "..";
        }

        private void SaveToLocal(byte[] buffer, string fullPath)
        {
            try
            {
                string dir = System.IO.Path.GetDirectoryName(fullPath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                System.IO.File.WriteAllBytes(fullPath, buffer);
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }
	}
}

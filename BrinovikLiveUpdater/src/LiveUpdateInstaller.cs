/*
 * Installs downloaded update packages in a fixed order of kinds and reports progress through two
 * events. RunInstaller keeps only the items flagged as downloaded, and ExcuteInstaller walks that
 * list once per kind: client, patch, plug-in, skin, software. Each item raises a start status,
 * runs its kind's installer and then raises a finish status carrying the result. Patch, plug-in
 * and skin archives are decompressed next to the download, and the resulting folder is moved under
 * a subfolder of the executable's directory. Client and software packages are launched as
 * processes, a client only after the running main program has exited.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using UIX = SolsaVio.DefaultEx;
using UI = SolsaVio;
using VelleRa.Common;

namespace Brinovik.LiveUpdater
{
    internal class LiveUpdateInstaller
    {
        /// <summary>
        /// Filtered copy of the list passed to RunInstaller; each installation pass iterates over
        /// it.
        /// </summary>
        private List<UpdateDownloadInfo> _infoList;
        /// <summary>
        /// The install roots are static, so constructing another installer overwrites them for
        /// every instance. All of them derive from the executing assembly's folder.
        /// </summary>
        private static string _skinSetupPath;
        private static string _patchSetupPath;
        private static string _plugInSetupPath;
        private static string _clientPath;
        /// <summary>
        /// Source of the message boxes shown while a client install waits for the main program to
        /// close.
        /// </summary>
        private UI.IUIFactory _uiFactory;
        /// <summary>
        /// Raised twice per item, before and after its install, with a new InstallStatus object
        /// each time.
        /// </summary>
        public event EventHandler<InstallStatusChangeEventArgs> InstallStatusChanged;
        /// <summary>
        /// Raised once per RunInstaller call after the passes end, whatever the per-item results
        /// were.
        /// </summary>
        public event EventHandler InstallComplete;
        public LiveUpdateInstaller(UI.IUIFactory factory)
        {
            this._uiFactory = factory;
            _clientPath = Assembly.GetExecutingAssembly().Location;
            _clientPath = Path.GetDirectoryName(_clientPath);
            // Each root ends with a separator so a package folder name can be appended directly;
            // for example, the folder Fix01 becomes the executable's folder plus \Patchs\Fix01.
            _patchSetupPath = _clientPath + "\\Patchs\\";
            _plugInSetupPath = _clientPath + "\\PlugIns\\";
            _skinSetupPath = _clientPath + "\\Themes\\";
        }
        public void RunInstaller(List<UpdateDownloadInfo> infoList)
        {
            List<UpdateDownloadInfo> list = new List<UpdateDownloadInfo>();
            foreach (UpdateDownloadInfo info in infoList)
            {
                // Only a HasDownload value of exactly 1 counts; any other item is dropped without
                // raising any status events.
                if (info.HasDownload == 1)
                {
                    list.Add(info);
                }
            }
            this._infoList = list;
            // Installation runs synchronously on the caller's thread, so InstallComplete fires
            // only after every pass has ended or an exception has stopped them.
            this.ExcuteInstaller();
            if (InstallComplete != null)
            {
                InstallComplete(this, new EventArgs());
            }
        }
        private void ExcuteInstaller()
        {
            // One try covers every pass. The per-kind installers catch their own errors, so an
            // exception reaching this handler, for example one thrown by a status handler,
            // abandons all remaining items and kinds. RunInstaller still raises InstallComplete
            // afterwards.
            try
            {
                // 安装顺序：主程序、补丁、插件、皮肤、软件

                // 主程序
                foreach (UpdateDownloadInfo info in this._infoList)
                {
                    if (info.Kind == UpdateKinds.Client)
                    {
                        // Start event: InstallComplete is false and IsSuccess is left at its
                        // default, telling listeners which task is now running.
                        InstallStatus status = new InstallStatus();
                        status.InstallComplete = false;
                        status.InstallTask = info.Name;
                        SendInstallStatusChangeEvent(status);
                        // The finish event reports the result in IsSuccess with InstallComplete
                        // true. A failed item does not stop later items or kinds.
                        if (this.InstallClient(info))
                        {
                            InstallStatus successStatus = new InstallStatus();
                            successStatus.InstallComplete = true;
                            successStatus.IsSuccess = true;
                            successStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(successStatus);
                        }
                        else
                        {
                            InstallStatus failStatus = new InstallStatus();
                            failStatus.InstallComplete = true;
                            failStatus.IsSuccess = false;
                            failStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(failStatus);

                        }
                    }
                }
                // 补丁文件安装
                foreach (UpdateDownloadInfo info in this._infoList)
                {
                    // Patches are installed only after every client item has been handled, which
                    // keeps the order client, patch, plug-in, skin, software.
                    if (info.Kind == UpdateKinds.Patch)
                    {
                        InstallStatus status = new InstallStatus();
                        status.InstallComplete = false;
                        status.InstallTask = info.Name;
                        SendInstallStatusChangeEvent(status);
                        if (this.InstallPatch(info))
                        {
                            InstallStatus successStatus = new InstallStatus();
                            successStatus.InstallComplete = true;
                            successStatus.IsSuccess = true;
                            successStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(successStatus);
                        }
                        else
                        {
                            InstallStatus failStatus = new InstallStatus();
                            failStatus.InstallComplete = true;
                            failStatus.IsSuccess = false;
                            failStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(failStatus);
                        }
                    }
                }
                // 插件安装
                foreach (UpdateDownloadInfo info in this._infoList)
                {
                    if (info.Kind == UpdateKinds.PlugIn)
                    {
                        InstallStatus status = new InstallStatus();
                        status.InstallComplete = false;
                        status.InstallTask = info.Name;
                        SendInstallStatusChangeEvent(status);
                        if (this.InstallPlugIn(info))
                        {
                            InstallStatus successStatus = new InstallStatus();
                            successStatus.InstallComplete = true;
                            successStatus.IsSuccess = true;
                            successStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(successStatus);
                        }
                        else
                        {
                            InstallStatus failStatus = new InstallStatus();
                            failStatus.InstallComplete = true;
                            failStatus.IsSuccess = false;
                            failStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(failStatus);
                        }
                    }
                }
                // 皮肤安装
                foreach (UpdateDownloadInfo info in this._infoList)
                {
                    if (info.Kind == UpdateKinds.Skin)
                    {
                        InstallStatus status = new InstallStatus();
                        status.InstallComplete = false;
                        status.InstallTask = info.Name;
                        SendInstallStatusChangeEvent(status);
                        if (this.InstallSkin(info))
                        {
                            InstallStatus successStatus = new InstallStatus();
                            successStatus.InstallComplete = true;
                            successStatus.IsSuccess = true;
                            successStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(successStatus);
                        }
                        else
                        {
                            InstallStatus failStatus = new InstallStatus();
                            failStatus.InstallComplete = true;
                            failStatus.IsSuccess = false;
                            failStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(failStatus);
                        }
                    }
                }
                foreach (UpdateDownloadInfo info in this._infoList)
                {
                    // Software items come last, after skins, and are only launched, not unpacked.
                    if (info.Kind == UpdateKinds.Software)
                    {
                        InstallStatus status = new InstallStatus();
                        status.InstallComplete = false;
                        status.InstallTask = info.Name;
                        SendInstallStatusChangeEvent(status);
                        if (this.InstallSoftware(info))
                        {
                            InstallStatus successStatus = new InstallStatus();
                            successStatus.InstallComplete = true;
                            successStatus.IsSuccess = true;
                            successStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(successStatus);
                        }
                        else
                        {
                            InstallStatus failStatus = new InstallStatus();
                            failStatus.InstallComplete = true;
                            failStatus.IsSuccess = false;
                            failStatus.InstallTask = info.Name;
                            SendInstallStatusChangeEvent(failStatus);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logged and swallowed, so the caller can tell an aborted run from a complete one
                // only through the status events already sent.
                VelleRa.Base.BrinovikTrace.Error(e.ToString());
            }
        }

        #region 主程序


        /// <summary>
        /// 验证浏览器是否已经关闭
        /// </summary>
        /// <returns></returns>
        private bool CheckExplorerHasClosed()
        {
            // The main program counts as closed when no window with this fixed name is found;
            // CloseExplorer uses the same name.
            bool checkRes = ProcessCommunication.CustomizedFindWindow("VelleRaWindowName6F1A5029436B");
            if (checkRes)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 通知explorer关闭
        /// </summary>
        /// <returns></returns>
        private void CloseExplorer()
        {
            bool checkRes = ProcessCommunication.CustomizedFindWindow("VelleRaWindowName6F1A5029436B");
            if (!checkRes)
            {
                return;
            }
            // Only asks the window to exit by sending it a text command; the window may stay open,
            // which is why CloseExplorerByTimer keeps polling.
            ProcessCommunication.SendMessageEx("liveupdater exitapp", "VelleRaWindowName6F1A5029436B");

        }

        #endregion 主程序

        #region 补丁
        /// <summary>
        /// Returns true only when the archive existed and its decompressed folder was found and
        /// moved into the patch root. Otherwise it returns false and leaves the archive in place.
        /// </summary>
        private bool InstallPatch(UpdateDownloadInfo info)
        {
            try
            {
                if (File.Exists(info.LocalPath))
                {   //解压缩文件
                    // Decompression is expected to create, beside the archive, a folder named
                    // after the archive without its extension.
                    FileUtil.DecompressFile(info.LocalPath);
                    //解压后文件夹路径
                    string decompressPath = info.LocalPath.Remove(info.LocalPath.LastIndexOf('.'));
                    // The folder path is the archive path cut at its last dot, and the name is
                    // that path's last segment: C:\Dl\Fix01.zip gives C:\Dl\Fix01 and Fix01. A
                    // path without any dot makes Remove throw, which ends in false.
                    string[] patchPath = decompressPath.Split('\\');
                    //补丁名称
                    string patchName = patchPath[patchPath.Length - 1];
                    // If no such folder appeared, nothing is moved and false is returned.
                    if (Directory.Exists(decompressPath))
                    {   //如果要安装的补丁已存在，则删除
                        // An older copy is removed first because Directory.Move throws when the
                        // destination already exists.
                        if (Directory.Exists(_patchSetupPath + patchName))
                        {
                            Directory.Delete(_patchSetupPath + patchName, true);
                        }
                        //如果不存在，则创建文件夹
                        if (!Directory.Exists(_patchSetupPath))
                        {
                            Directory.CreateDirectory(_patchSetupPath);
                        }
                        //移动解压缩后文件夹到补丁文件夹内
                        Directory.Move(decompressPath, _patchSetupPath + patchName);
                        //删除下载的压缩文件
                        if (File.Exists(info.LocalPath))
                        {
                            // The archive is deleted only after the move has succeeded.
                            File.Delete(info.LocalPath);
                        }
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                VelleRa.Base.BrinovikTrace.Error(e.ToString());
            }
            return false;
        }
        #endregion 补丁

        #region 插件
        /// <summary>
        /// Same steps as InstallPatch, with the plug-in root as the destination: remove any folder
        /// of the same name, then move the decompressed folder in.
        /// </summary>
        private bool InstallPlugIn(UpdateDownloadInfo info)
        {
            try
            {
                if (File.Exists(info.LocalPath))
                {//解压缩文件
                    FileUtil.DecompressFile(info.LocalPath);
                    //解压后文件夹路径
                    string decompressPath = info.LocalPath.Remove(info.LocalPath.LastIndexOf('.'));
                    string[] plugInPath = decompressPath.Split('\\');
                    //插件名称
                    string plugInName = plugInPath[plugInPath.Length - 1];

                    if (Directory.Exists(decompressPath))
                    {   //如果要安装的插件已存在，则删除
                        if (Directory.Exists(_plugInSetupPath + plugInName))
                        {
                            Directory.Delete(_plugInSetupPath + plugInName, true);
                        }
                        //如果不存在，则创建文件夹
                        if (!Directory.Exists(_plugInSetupPath))
                        {
                            Directory.CreateDirectory(_plugInSetupPath);
                        }
                        //移动解压缩后文件夹到插件文件夹内
                        Directory.Move(decompressPath, _plugInSetupPath + plugInName);
                        //删除下载的压缩文件
                        if (File.Exists(info.LocalPath))
                        {
                            File.Delete(info.LocalPath);
                        }
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                VelleRa.Base.BrinovikTrace.Error(e.ToString());
            }
            return false;
        }
        #endregion 插件

        #region 皮肤
        /// <summary>
        /// Same steps as InstallPatch, with the theme root as the destination; an installed skin
        /// with the same folder name is replaced entirely.
        /// </summary>
        private bool InstallSkin(UpdateDownloadInfo info)
        {
            try
            {
                if (File.Exists(info.LocalPath))
                {
                    //解压缩文件
                    FileUtil.DecompressFile(info.LocalPath);
                    //解压后文件夹路径
                    string decompressPath = info.LocalPath.Remove(info.LocalPath.LastIndexOf('.'));
                    string[] skinPath = decompressPath.Split('\\');
                    //皮肤名称
                    string skinName = skinPath[skinPath.Length - 1];

                    if (Directory.Exists(decompressPath))
                    {   //如果要安装的皮肤已存在，则删除
                        if (Directory.Exists(_skinSetupPath + skinName))
                        {
                            Directory.Delete(_skinSetupPath + skinName, true);
                        }
                        //如果不存在，则创建文件夹
                        if (!Directory.Exists(_skinSetupPath))
                        {
                            Directory.CreateDirectory(_skinSetupPath);
                        }
                        //移动解压缩后文件夹到皮肤文件夹内
                        Directory.Move(decompressPath, _skinSetupPath + skinName);
                        //删除下载的压缩文件
                        if (File.Exists(info.LocalPath))
                        {
                            File.Delete(info.LocalPath);
                        }
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                VelleRa.Base.BrinovikTrace.Error(e.ToString());
            }
            return false;
        }
        #endregion 皮肤
        /// <summary>
        /// Launches the downloaded file and returns true as soon as the process starts, without
        /// waiting for it to finish. A missing file or a launch error gives false.
        /// </summary>
        private bool InstallSoftware(UpdateDownloadInfo info)
        {
            try
            {
                if (File.Exists(info.LocalPath))
                {
                    Process.Start(info.LocalPath);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// 安装客户端补丁
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool InstallClient(UpdateDownloadInfo info)
        {
            // If the main program is still running, the user must confirm closing it. Cancel, or
            // giving up inside CloseExplorerByTimer, returns false without launching anything.
            // True means the package process was started, not that it finished.
            try
            {
                if (!CheckExplorerHasClosed())
                {
                    UI.IMessageBox messagebox = _uiFactory.CreateMessageBox("msgbox1");
                    DialogResult re = messagebox.Show("请关闭客户端", "升级程序必须在关闭主程序后才能执行，请您点击确定按钮关闭主程序", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    if (re == DialogResult.OK)
                    {
                        if (CloseExplorerByTimer())
                        {
                            Process.Start(info.LocalPath);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    Process.Start(info.LocalPath);
                }
                return true;
            }
            catch (Exception e)
            {
                VelleRa.Base.BrinovikTrace.Error(e.ToString());
                return false;
            }
        }
        /// <summary>
        /// Listeners run synchronously on the installing thread; with no subscriber the status is
        /// discarded.
        /// </summary>
        private void SendInstallStatusChangeEvent(InstallStatus status)
        {
            if (this.InstallStatusChanged != null)
            {
                InstallStatusChangeEventArgs args = new InstallStatusChangeEventArgs(status);
                this.InstallStatusChanged(this, args);
            }
        }
        /// <summary>
        /// 在规定时间内验证explorer是否已关闭，
        /// 如果没有关闭则通知关闭
        /// </summary>
        /// <returns></returns>
        private bool CloseExplorerByTimer()
        {
            // Polls until the main program is gone, sending an exit request and sleeping 3 seconds
            // each round, which blocks the calling thread throughout. waitTimes counts 0 through
            // 20 before the check against 20 passes, so 21 requests and about 63 seconds go by
            // before the user is asked. OK restarts the count and Cancel returns false.
            int waitTimes = 0;
            while (true)
            {
                if (CheckExplorerHasClosed())
                {
                    return true;
                }
                if (waitTimes > 20)
                {
                    UI.IMessageBox messagebox = _uiFactory.CreateMessageBox("msgbox1");
                    DialogResult res = messagebox.Show("关闭客户端失败", "升级程序关闭客户端失败，请您手动关闭客户端，点确定键继续，或点击取消按钮放弃此升级组件。", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    if (res == DialogResult.OK)
                    {
                        // Resetting the count gives the main program another 21 rounds after the
                        // user has been asked to close it by hand.
                        waitTimes = 0;
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
                CloseExplorer();
                waitTimes++;
                System.Threading.Thread.Sleep(3000);

            }
        }
    }
}

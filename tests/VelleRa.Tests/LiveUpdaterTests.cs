using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Brinovik.LiveUpdater;
using SolsaVio;
using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// Installing writes into Themes beside the programs, which other tests load: these run alone.
    /// </summary>
    [CollectionDefinition("Themes folder", DisableParallelization = true)]
    public class ThemesFolderCollection
    {
    }

    /// <summary>
    /// The live updater against the platform stand-in: the update list it serves, parsed into its
    /// kinds, and a skin package downloaded from it and installed into Themes.
    /// </summary>
    [Collection("Themes folder")]
    public class LiveUpdaterTests
    {
        private const string SkinId = "5C2D8E61-3F4A-4B7E-9A10-6D2E8F4C7B31";

        // Runs one update check against the stand-in and waits for its completion event.
        private static LiveUpdateCheckCompleteEventArgs Check(PlatformServer.PlatformServer server)
        {
            LiveUpdateCheckCompleteEventArgs result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            LiveUpdateChecker checker = new LiveUpdateChecker("standard", Guid.Empty.ToString(), "SC", "2.5.0.0", server.ConfigUrl);
            checker.LiveUpdateCheckComplete += delegate(object sender, LiveUpdateCheckCompleteEventArgs e) { result = e; done.Set(); };
            checker.Check();

            Assert.True(done.WaitOne(10000));
            return result;
        }

        [Fact]
        public void UpdateListIsParsedIntoItsKinds()
        {
            using (PlatformServer.PlatformServer server = PlatformServerTests.StartPlatform())
            {
                LiveUpdateCheckCompleteEventArgs result = Check(server);
                Assert.Equal(string.Empty, result.CheckTag);
                UpdateInfos infos = result.UpdateInfo;
                Assert.False(Assert.Single(infos.UpdateClientInfoList).Force);
                UpdatePatchInfo patch = Assert.Single(infos.UpdatePatchInfoList);
                Assert.True(patch.Force);
                Assert.Equal(1, patch.PatchLevel);
                Assert.Equal(server.BaseUrl + "/files/WeatherPlugIn.zip", Assert.Single(infos.UpdatePlugInInfoList).Uri);
                Assert.NotNull(Assert.Single(infos.UpdateSkinsInfoList).PreviewImage);
                Assert.Equal("VelleRa", Assert.Single(infos.UpdateSoftwareInfoList).Supplier);
            }
        }

        [Fact]
        public void ConfigReplyWithoutTheUpdateServiceIsReportedAsAnError()
        {
            using (PlatformServer.PlatformServer server = PlatformServerTests.StartPlatform())
            {
                // The checker asks for each section with an empty version: none differs, none is sent.
                server.ConfigVersion = string.Empty;
                LiveUpdateCheckCompleteEventArgs result = Check(server);
                Assert.Null(result.UpdateInfo);
            }
        }

        [Fact]
        public void DownloadedSkinIsInstalledIntoThemes()
        {
            // Beside the updater (the runner may run it from a shadow copy).
            string updater = Path.GetDirectoryName(typeof(LiveUpdateInstaller).Assembly.Location);
            string installed = Path.Combine(Path.Combine(updater, "Themes"), SkinId);
            try
            {
                using (PlatformServer.PlatformServer server = PlatformServerTests.StartPlatform())
                {
                    List<UpdateDownloadInfo> list = new List<UpdateDownloadInfo>();
                    list.Add(new UpdateDownloadInfo("Classic", server.BaseUrl + "/files/" + SkinId + ".zip", "10 KB",
                        UpdateKinds.Skin, string.Empty, null, false));
                    ManualResetEvent done = new ManualResetEvent(false);
                    UpdateDownloadCtrler downloader = new UpdateDownloadCtrler();
                    downloader.AllDownloadComplete += delegate { done.Set(); };
                    downloader.StartDownload(list);
                    Assert.True(done.WaitOne(10000));

                    new LiveUpdateInstaller(null).RunInstaller(list);

                    Assert.Equal(SkinId, new ThemeManager().Load(installed).ID);
                    Assert.False(File.Exists(list[0].LocalPath));
                }
            }
            finally
            {
                if (Directory.Exists(installed))
                    Directory.Delete(installed, true);
            }
        }

        [Fact]
        public void EntryWithoutUrlDoesNotStopTheFilesAfterIt()
        {
            using (PlatformServer.PlatformServer server = PlatformServerTests.StartPlatform())
            {
                List<UpdateDownloadInfo> list = new List<UpdateDownloadInfo>();
                list.Add(new UpdateDownloadInfo("Broken", null, "1 KB", UpdateKinds.Skin, string.Empty, null, false));
                list.Add(new UpdateDownloadInfo("Classic", server.BaseUrl + "/files/" + SkinId + ".zip", "10 KB",
                    UpdateKinds.Skin, string.Empty, null, false));
                ManualResetEvent done = new ManualResetEvent(false);
                UpdateDownloadCtrler downloader = new UpdateDownloadCtrler();
                downloader.AllDownloadComplete += delegate { done.Set(); };
                downloader.StartDownload(list);
                Assert.True(done.WaitOne(10000));
                try
                {
                    Assert.Equal(0, list[0].HasDownload);
                    Assert.Equal(1, list[1].HasDownload);
                    Assert.True(File.Exists(list[1].LocalPath));
                }
                finally
                {
                    if (list[1].LocalPath != null && File.Exists(list[1].LocalPath))
                        File.Delete(list[1].LocalPath);
                }
            }
        }
    }
}

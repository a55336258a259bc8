using System;
using System.Collections;
using System.IO;
using System.Threading;

using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The favourites manager as the client joins it: a user logs on, the browser's commands build
    /// a tree, which is saved, exported to .url files and imported back. The data goes to an
    /// application-data folder of the test's own.
    /// </summary>
    [Collection("Application data")]
    public class FavoriteTests : IDisposable, ICommandHandler, IEventHandler
    {
        private static readonly PrimaryController Bus = new PrimaryController();
        private static string _user;
        private static readonly AutoResetEvent Changed = new AutoResetEvent(false);

        static FavoriteTests()
        {
            FavoriteMgr.Instance.Initialize(Bus);
        }

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "favtests-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public FavoriteTests()
        {
            // Mono takes ApplicationData from XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_folder, "appdata"));
            Bus.RegisterCmdSyncHandler(new uint[] { AppCommandID.kGetLogonUser }, this);
            Bus.RegisterEventSyncHandler(new uint[] { AppEvents.kFavChanged }, this);
        }

        public void Dispose()
        {
            Bus.UnregisterCmdHandler(this);
            Bus.UnregisterEventHandler(this);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TreeSavedLoadedAndImportedBackFromUrlFiles()
        {
            _user = "favtests";
            Bus.Raise(new AppEvent(this, AppEvents.kLogonUserChanged, AppEventArgs.Empty));
            Assert.True(Changed.WaitOne(10000));

            Bus.SendAndWait(AppCommandID.kFavAdd, new AppCommandArgs().ThisAddPair("key", "").ThisAddPair("favType", "0").ThisAddPair("name", "News"));
            string newsKey = FindByName(Document().ChildItems, "News").ID;
            Bus.SendAndWait(AppCommandID.kFavAdd, new AppCommandArgs().ThisAddPair("key", newsKey).ThisAddPair("favType", "1")
                .ThisAddPair("name", "Example").ThisAddPair("url", "http://127.0.0.1/example"));

            FavDocument saved = new FavDocument();
            using (Stream read = FileUtil.GetDataFile("favorites.date", _user))
            {
                saved.LoadDocument(read);
            }
            Assert.Equal("http://127.0.0.1/example", FindByName(saved.Find(newsKey).ChildItems, "Example").Url);

            Bus.SendAndWait(AppCommandID.kFavExport, new AppCommandArgs().ThisAddPair("srcKey", "").ThisAddPair("destPath", _folder));
            Assert.True(File.Exists(Path.Combine(Path.Combine(Path.Combine(_folder, "favorites"), "News"), "Example.url")));

            Bus.SendAndWait(AppCommandID.kFavImport, new AppCommandArgs().ThisAddPair("impType", "0")
                .ThisAddPair("filePath", Path.Combine(_folder, "favorites")).ThisAddPair("emptyFav", "1"));
            FavDocument imported = Document();
            Assert.Null(imported.Find(newsKey));
            FavItem news = FindByName(imported.ChildItems, "News");
            Assert.Equal(FavItemType.kFolder, news.ItemType);
            Assert.Equal("http://127.0.0.1/example", FindByName(news.ChildItems, "Example").Url);
        }

        private static FavDocument Document()
        {
            AppCommand cmd = Bus.SendAndWait(AppCommandID.kFavorGetList, new AppCommandArgs());
            return (FavDocument)cmd.GetData("res");
        }

        private static FavItem FindByName(IEnumerable items, string name)
        {
            foreach (FavItem item in items)
            {
                if (item.Name == name)
                {
                    return item;
                }
            }
            return null;
        }

        public void Excute(AppCommand appCmd)
        {
            appCmd.AddData("name", _user);
            appCmd.Complete();
        }

        public void Handle(AppEvent appEvent)
        {
            Changed.Set();
        }
    }
}

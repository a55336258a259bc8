using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;

using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The RSS subscriptions as the client joins them (after the settings): an OPML file imported,
    /// its feed (a local file) read, and the subscriptions exported to OPML again. The data goes
    /// to an application-data folder of the test's own.
    /// </summary>
    [Collection("Application data")]
    public class RssTests : IDisposable, ICommandHandler
    {
        private static readonly PrimaryController Bus = new PrimaryController();
        private static bool _started;

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "rsstests-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public RssTests()
        {
            // Mono takes ApplicationData from XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_folder, "appdata"));
            // The feed cache folder the client makes at its start, here in the test's own data.
            Directory.CreateDirectory(ClientStaticDefine.CommonUserDataDirectory + "\\Rss");
            Bus.RegisterCmdSyncHandler(new uint[] { AppCommands.SideBarTabInfomation }, this);
            ClientConfigrationMgr.Instance.Initialize(Bus);
            if (!_started)
            {
                RssSubscribeMgr.Instance.Initialize(Bus);
                _started = true;
            }
        }

        public void Dispose()
        {
            Bus.UnregisterCmdHandler(this);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void OpmlImportedReadAndExported()
        {
            string feed = Path.Combine(_folder, "feed.xml");
            File.WriteAllText(feed, "<rss version='2.0'><channel><title>Local news</title>"
                + "<item><title>First story</title><link>http://127.0.0.1/1</link></item></channel></rss>");
            string feedUrl = new Uri(feed).AbsoluteUri;
            string opml = Path.Combine(_folder, "in.opml");
            File.WriteAllText(opml, "<opml version='1.0'><body><outline text='Tech'>"
                + "<outline text='Local' type='rss' xmlUrl='" + feedUrl + "'/></outline></body></opml>");

            Assert.Equal("1", Bus.SendAndWait(XmlDef.CMD_RssImport, new AppCommandArgs().ThisAddPair("filePath", opml).ThisAddPair("key", "")).GetData("res"));
            RssDocument doc = (RssDocument)Bus.SendAndWait(XmlDef.CMD_RssGetDocument, new AppCommandArgs()).GetData("res");
            RssItem tech = doc.ChildItems.Find(delegate(RssItem item) { return item.Name == "Tech"; });
            Assert.Equal(RssItemType.Folder, tech.ItemType);
            Assert.Equal(feedUrl, tech.ChildItems[0].Url);

            AppCommand preview = Bus.SendAndWait(XmlDef.CMD_RssPreview, new AppCommandArgs().ThisAddPair("url", feedUrl));
            Assert.Equal("Local news", preview.GetData("title"));
            Assert.Contains("First story", (string)preview.GetData("rsshtmldoc"));

            string exported = Path.Combine(_folder, "out.opml");
            Assert.Equal("1", Bus.SendAndWait(XmlDef.CMD_RssExport, new AppCommandArgs().ThisAddPair("dest", exported).ThisAddPair("key", "")).GetData("res"));
            XmlDocument back = new XmlDocument();
            back.Load(exported);
            XmlElement outline = (XmlElement)back.SelectSingleNode("opml/body/outline[@text='Tech']/outline");
            Assert.Equal(feedUrl, outline.GetAttribute("xmlUrl"));
        }

        // A feed added by its address alone is named by its title, an Atom feed's too.
        [Fact]
        public void AtomFeedAddedByAddressIsNamedByItsTitle()
        {
            using (RangeFileServer server = new RangeFileServer(Encoding.UTF8.GetBytes(
                "<feed xmlns='http://www.w3.org/2005/Atom'><title>Atom news</title></feed>"), 0))
            {
                string url = server.Prefix + "file.bin";
                Assert.Equal("1", Bus.SendAndWait(XmlDef.CMD_RssAdd, new AppCommandArgs().ThisAddPair("key", "").ThisAddPair("title", url)
                    .ThisAddPair("link", url).ThisAddPair("checkRss", true)).GetData("res"));
                Assert.Contains(Document(), delegate(RssItem item) { return item.Url == url && item.Name == "Atom news"; });
            }
        }

        // A refresh whose feed does not parse lets go of it too (here a local file, which stays locked while open).
        [Fact]
        public void RefreshOfAFeedThatDoesNotParseReleasesIt()
        {
            string feed = Path.Combine(_folder, "broken.xml");
            File.WriteAllText(feed, "<rss version='2.0'><channel>");
            new RssIOAdapter(string.Empty).CheckUpdate(new Uri(feed).AbsoluteUri);
            Thread.Sleep(1000);
            File.WriteAllText(feed, "<rss version='2.0'><channel></channel></rss>");
        }

        // A folder made in the add-feed dialog and chosen there takes the feed subscribed.
        [Fact]
        public void FeedSubscribedIntoAFolderMadeInTheDialogLandsInIt()
        {
            UiThread ui = new UiThread();
            SyneVex.RssCommonCtrlr dialog = new SyneVex.RssCommonCtrlr(Bus, null, new SolsaVio.DefaultEx.UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1"));
            dialog.RssTitle = "Local";
            dialog.RssUrl = "http://127.0.0.1/local.xml";
            dialog.Discover = true;
            Func<string, object[], object> call = (name, args) => typeof(SyneVex.RssCommonCtrlr).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, args);
            System.Windows.Forms.TreeView tree = null;
            ui.Run(delegate()
            {
                call("InitializeComponentForAddEditRssScribe", null);
                call("BindData", null);
                tree = (System.Windows.Forms.TreeView)typeof(SyneVex.RssCommonCtrlr).GetField("_treeViewRss", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            });
            Assert.True(ui.WaitFor(() => tree.Nodes.Count == 1));
            ui.Run(delegate()
            {
                call("OnCreateFolderClick", new object[] { null, EventArgs.Empty });
                System.Windows.Forms.TreeNode folder = tree.Nodes[0].LastNode;
                call("OnTreeViewRssAfterLabelEdit", new object[] { tree, new System.Windows.Forms.NodeLabelEditEventArgs(folder, "Mine") });
                tree.SelectedNode = folder;
            });
            Assert.True(ui.WaitFor(() => Document().ChildItems.Exists(item => item.Name == "Mine")));
            ui.Run(delegate() { call("OnOkClick", new object[] { null, EventArgs.Empty }); });

            Assert.True(ui.WaitFor(() => Document().ChildItems.Find(item => item.Name == "Mine").ChildItems.Exists(item => item.Name == "Local")));
        }

        private static RssDocument Document()
        {
            return (RssDocument)Bus.SendAndWait(XmlDef.CMD_RssGetDocument, new AppCommandArgs()).GetData("res");
        }

        // The pushed side tabs the settings ask for at their start (none here).
        public void Excute(AppCommand appCmd)
        {
            appCmd.AddData("tablist", new List<BaseSideTabInfo>());
            appCmd.Complete();
        }
    }
}

using System;
using System.IO;
using System.Xml;
using VelleRa.Base;
using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    public class UtilTests : IDisposable
    {
        // A user of its own, so the files the tests write are theirs alone.
        private readonly string _user = "utiltests-" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Brinovik");
            foreach (string kind in new string[] { "Config", "Data" })
            {
                string folder = Path.Combine(Path.Combine(appData, kind), _user);
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        // A deleted item leaves its folder and document, which is how the views tell a delete.
        [Fact]
        public void RemovedFavoriteIsDetached()
        {
            FavDocument doc = new FavDocument();
            FavItem folder = doc.CreateFolderitem("News");
            doc.AppendChild(folder);
            FavItem site = doc.CreateFileItem("Example");
            folder.AppendChild(site);

            site.Remove();

            Assert.Null(site.ParentItem);
            Assert.Null(site.Document);
            Assert.Null(doc.Find(site.ID));
            Assert.False(folder.HasChildItem());
        }

        // RSS subscriptions saved to rss.date and loaded back; an item made by a view gets its ID
        // when it joins the document.
        [Fact]
        public void RssSavedAndLoadedBack()
        {
            RssDocument doc = new RssDocument();
            RssItem folder = new RssItem();
            folder.Name = "Tech";
            Assert.Equal(string.Empty, folder.ID);
            doc.AppendChild(folder);
            RssItem feed = doc.CreateRssItem();
            feed.Name = "Example";
            feed.Url = "http://example.com/rss.xml";
            folder.AppendChild(feed);
            using (Stream write = FileUtil.SaveDataFile("rss.date", _user))
            {
                doc.Save(write);
            }

            RssDocument back = new RssDocument();
            using (Stream read = FileUtil.GetDataFile("rss.date", _user))
            {
                back.LoadDocument(read);
            }

            Assert.NotEqual(string.Empty, folder.ID);
            Assert.Equal(RssItemType.Folder, back.Find(folder.ID).ItemType);
            RssItem backFeed = back.Find(feed.ID);
            Assert.Equal(RssItemType.Rss, backFeed.ItemType);
            Assert.Equal(folder.ID, backFeed.ParentItem.ID);
            Assert.Equal(0, backFeed.Index);
        }

        // A settings file written through FileUtil reads back; a missing one reads as null.
        [Fact]
        public void SettingsStreamWrittenAndReadBack()
        {
            Assert.Null(FileUtil.GetConfigFile("customsetting.date", _user));
            using (Stream write = FileUtil.SaveConfigFile("customsetting.date", _user))
            using (XmlWriter writer = XmlWriter.Create(write))
            {
                writer.WriteElementString("configuration", "on");
            }

            XmlDocument back = new XmlDocument();
            using (Stream read = FileUtil.GetConfigFile("customsetting.date", _user))
            {
                back.Load(read);
            }
            Assert.Equal("on", back.DocumentElement.InnerText);
        }

        // A key of a shipped table gives its text; a missing key gives an empty string.
        [Fact]
        public void StringLookedUpAndMissingKeyIsEmpty()
        {
            Assert.Equal("100%", ResUtil.GetString(ResEnum.MainWindow, "Explorer_MainMenu_View_Zoom100"));
            Assert.Equal(string.Empty, ResUtil.GetString(ResEnum.MainWindow, "NoSuchKey"));
        }
    }
}

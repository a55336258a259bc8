using System;
using System.Drawing;
using System.Windows.Forms;
using SolsaVio;
using SolsaVio.DefaultEx;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The default factory on the theme shipped in out/Themes (the runner runs from out/, as the
    /// programs do): controls of every family come out dressed by the theme, the main window
    /// stacks its bars, the close box reports itself, the side tab and the download list keep their
    /// selection as pages or tasks go, an unknown theme is refused.
    /// </summary>
    public class UIFactoryTests
    {
        private const string DefaultTheme = "A8117C4F-1A97-4598-86E6-40D54932D37A";

        [Fact]
        public void ShippedThemeDressesControlsOfEveryFamily()
        {
            IUIFactory f = new UIFactory(DefaultTheme, "1");
            ICompactWindow dialog = f.CreateCompactWindow("test-dialog");
            IControl[] controls = {
                f.CreateButton("b"), f.CreateLinkLabel("l"), f.CreateTextBox("t"), f.CreateCheckBox("c"),
                f.CreateRadioButton("r"), f.CreateComboBox("cb"), f.CreateListView("lv"), f.CreateTreeView("tv"),
                f.CreateGroupBox("g"), f.CreatePanel("p"), f.CreateProgressBar("pb"), f.CreateComboBoxTree("ct"),
                f.CreateToolStrip("ts"), f.CreateStatusStrip("ss"), f.CreateTabControl("tc"),
            };
            Size[] expected = {
                new Size(75, 24), new Size(100, 20), new Size(160, 21), new Size(150, 20),
                new Size(150, 20), new Size(160, 22), new Size(300, 160), new Size(200, 200),
                new Size(300, 150), new Size(300, 200), new Size(200, 16), new Size(160, 22),
                new Size(900, 26), new Size(358, 22), new Size(320, 220),
            };
            foreach (IControl c in controls)
                dialog.AddChild(c);
            dialog.SetTheme();

            Assert.Equal(new Size(360, 240), dialog.Size);
            for (int i = 0; i < controls.Length; i++)
                Assert.True(expected[i] == controls[i].Size, controls[i].Name + ": " + controls[i].Size);
            Assert.Equal(9f, ((Control)controls[0]).Font.SizeInPoints);
            Assert.Equal(Color.FromArgb(unchecked((int)0xFFF4F6F9)).ToArgb(), ((Control)dialog).BackColor.ToArgb());
        }

        [Fact]
        public void MainWindowStacksTitleMenuAndFavouritesAboveTheBody()
        {
            IUIFactory f = new UIFactory(DefaultTheme, "1");
            IMainWindow window = f.CreateMainWindow("main-win-1");
            IMenuStrip menu = f.CreateMenuStrip("main-menu");
            IToolStrip fav = f.CreateToolStrip("fav-bar");
            IPanel body = f.CreatePanel("body");
            window.AddChild(fav);
            window.AddChild(menu);
            window.AddChild(body);
            window.SetTheme();
            ((Form)window).PerformLayout();

            Assert.True(menu.Top > 0 && fav.Top == menu.Bottom && body.Top == fav.Bottom);
            window.ShowHideMainMenu(false);
            ((Form)window).PerformLayout();
            Assert.Equal(menu.Top, fav.Top);
        }

        [Fact]
        public void CloseBoxRaisesCloseButtonClicked()
        {
            IUIFactory f = new UIFactory(DefaultTheme, "1");
            ICompactWindow dialog = f.CreateCompactWindow("test-dialog");
            dialog.SetTheme();
            bool clicked = false;
            dialog.CloseButtonClicked += delegate { clicked = true; };
            Label closeBox = (Label)((Form)dialog).Controls["close-box"];

            closeBox.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(closeBox, new object[] { EventArgs.Empty });

            Assert.True(clicked);
        }

        [Fact]
        public void ThemedComboBoxRowHoldsALineOfChinese()
        {
            IUIFactory f = new UIFactory(DefaultTheme, "1");
            ICompactWindow dialog = f.CreateCompactWindow("test-dialog");
            ComboBox cb = (ComboBox)f.CreateComboBox("cb");
            dialog.AddChild((IControl)cb);
            dialog.SetTheme();
            int chars, lines;

            // The drop-down list draws an item into a row ItemHeight high, whole lines only
            // (measured off screen: no window is made on the test's thread).
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
                g.MeasureString("您的出生地是？", cb.Font, new SizeF(cb.Width, cb.ItemHeight),
                    new StringFormat(StringFormatFlags.LineLimit), out chars, out lines);
            ((Form)dialog).Dispose();

            Assert.Equal(1, lines);
        }

        [Fact]
        public void PanelPaintsItsThemedBackColour()
        {
            IUIFactory f = new UIFactory(DefaultTheme, "1");
            ICompactWindow dialog = f.CreateCompactWindow("test-dialog");
            Panel panel = (Panel)f.CreatePanel("p");
            dialog.AddChild((IControl)panel);
            dialog.SetTheme();
            Color themed = panel.BackColor;

            using (Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, panel.Size));
                Assert.Equal(themed.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
            }
            Assert.Equal(themed, panel.BackColor);
            ((Form)dialog).Dispose();
        }

        [Fact]
        public void StatusLinkedLabelHandsOutTheControlItHosts()
        {
            IStatusLinkedLabel label = new UIFactory(DefaultTheme, "1").CreateStatusLinkedLabel("l");
            using (ToolStripControlHost host = (ToolStripControlHost)label)
                Assert.Same(host.Control, label.Control);
        }

        [Fact]
        public void SideTabKeepsItsSelectionRightAsPagesAreRemoved()
        {
            IUIFactory f = new UIFactory(DefaultTheme, "1");
            ICompactWindow dialog = f.CreateCompactWindow("test-dialog");
            ISideTabControl tabs = f.CreateSideTabControl("side-tab");
            dialog.AddChild(tabs);
            dialog.SetTheme();
            IPanel[] panels = { f.CreatePanel("a"), f.CreatePanel("b"), f.CreatePanel("c") };
            ISideTabPage a = tabs.CreateAndAddPage(panels[0], "a", "a", "a");
            tabs.CreateAndAddPage(panels[1], "b", "b", "b");
            ISideTabPage c = tabs.CreateAndAddPage(panels[2], "c", "c", "c");
            tabs.CurrentName = "c";

            tabs.RemoveTabPage(a);
            Assert.Equal(1, tabs.CurrentIndex);
            Assert.Same(c, tabs.CurrentTab);
            tabs.RemoveTabPage(c);
            Assert.Null(((Control)panels[2]).Parent);
            Assert.Equal(-1, tabs.CurrentIndex);

            // The side bar is built again after a settings change, and its tab is chosen by name.
            tabs.CurrentName = "b";
            tabs.RemoveAllTabPage();
            ISideTabPage b = tabs.CreateAndAddPage(f.CreatePanel("b"), "b", "b", "b");
            tabs.CurrentName = "b";
            Assert.Same(b, tabs.CurrentTab);
            Assert.Equal(0, tabs.CurrentIndex);
            ((Form)dialog).Dispose();
        }

        [Fact]
        public void DownloadListKeepsTheSelectedTaskWhenAnotherIsRemovedOrTheListIsCleared()
        {
            IUIFactory f = new UIFactory(DefaultTheme, "1");
            IDownloadStateBoxList list = f.CreateDownloadStateBoxList("task-list");
            foreach (string guid in new string[] { "t1", "t2", "t3", "t4" })
            {
                DownloadItem item = new DownloadItem();
                item.Guid = guid;
                list.Add(item);
            }
            list.SelectedIndex = 2;

            list.RemoveByTaskGuid("t1");
            Assert.Equal(1, list.SelectedIndex);
            Assert.Equal("t3", list.SelectedItem.Guid);

            list.Clear();
            DownloadItem next = new DownloadItem();
            next.Guid = "t5";
            list.Add(next);
            Assert.Equal(-1, list.SelectedIndex);
            Assert.Null(list.SelectedItem);
        }

        [Fact]
        public void UnknownThemeIsRefused()
        {
            Assert.ThrowsAny<ArgumentException>(() => new UIFactory("00000000-0000-0000-0000-000000000000", "1"));
        }
    }
}

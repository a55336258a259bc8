using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SolsaVio;
using SolsaVio.DefaultEx;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// Theme loading through ThemeManager: template elements and control objects, schema colours,
    /// refusal of a missing theme folder, a folder beside the shipped theme that holds none, the
    /// title bar's extra height for the browser bar. Each test writes a small theme into a temp folder.
    /// </summary>
    public class ThemeTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "theme-" + Guid.NewGuid().ToString("N"));

        public ThemeTests()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, "meta.fct"),
                "<fla-theme-meta><basic-info name='Test' author='a' copy-right-short='c' created-at='2020-01-01' version='1' guid='T1'/>" +
                "<schemas><meta id='1' name='Blue' main-color='-16776961' thumb-file='1.png'/>" +
                "<meta id='2' name='Red' main-color='-65536' thumb-file='2.png'/></schemas></fla-theme-meta>");
            File.WriteAllText(Path.Combine(_dir, "res.fct"),
                "<fla-theme-resources><group><res rid='blue' type='color' value='FF0000FF'/>" +
                "<res rid='red' type='color' value='FFFF0000'/></group></fla-theme-resources>");
            File.WriteAllText(Path.Combine(_dir, "schema.fct"),
                "<fla-theme-schemas><schema id='1'><map vid='face' rid='blue'/></schema>" +
                "<schema id='2'><map vid='face' rid='red'/></schema></fla-theme-schemas>");
            File.WriteAllText(Path.Combine(_dir, "template.fct"),
                "<fla-theme-templates><template><element type='button'><prop name='rect' value='1,2,75,23'/>" +
                "<prop name='bg-color' value='face'/><prop name='bg-img-h' value='hover'/></element>" +
                "<element type='title-bar'><prop name='rect' value='0,0,900,30'/><prop name='_opt_browser-bar' value='25'/></element>" +
                "<element type='hoverable-label'/><element type='label'/><element type='sys-buttons'/></template>" +
                "<instance><object id='button-ok'><element type='button'><prop name='rect' value='10,20,80,25'/>" +
                "</element></object></instance></fla-theme-templates>");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private ThemeManager LoadTheme(string schemaID)
        {
            ThemeManager mgr = new ThemeManager();
            mgr.Load(_dir);
            mgr.Select("T1", schemaID);
            return mgr;
        }

        [Fact]
        public void ControlTakesItsTypeElementAndItsOwnObject()
        {
            ThemeAdapter<ButtonTheme> adapter = new ThemeAdapter<ButtonTheme>("button");
            Button button = new Button();
            button.Name = "button-ok";

            adapter.SetTheme(LoadTheme("1").CurrentTheme, null, button);

            Assert.NotEqual(0, adapter.Element.BgImageHover);
            Assert.Equal(new Rectangle(10, 20, 80, 25), button.Bounds);
        }

        [Fact]
        public void SchemaColourFollowsTheSelectedSchema()
        {
            ThemeManager mgr = LoadTheme("1");
            ThemeAdapter<ButtonTheme> adapter = new ThemeAdapter<ButtonTheme>("button");
            Button button = new Button();
            adapter.SetTheme(mgr.CurrentTheme, null, button);
            Assert.Equal(Color.Blue.ToArgb(), button.BackColor.ToArgb());

            mgr.Select("T1", "2");
            adapter.UpdateSchema(button);

            Assert.Equal(Color.Red.ToArgb(), button.BackColor.ToArgb());
        }

        [Fact]
        public void FolderThatHoldsNoThemeLeavesTheOtherThemesLoaded()
        {
            string broken = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Themes"), "theme-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(broken);
            try
            {
                ThemeManager mgr = new ThemeManager();
                mgr.Load();
                mgr.Select("A8117C4F-1A97-4598-86E6-40D54932D37A", "1");

                Assert.NotNull(mgr.CurrentTheme);
            }
            finally
            {
                Directory.Delete(broken, true);
            }
        }

        [Fact]
        public void TitleBarGrowsAgainForTheBrowserBarAddedBackAfterItsRemoval()
        {
            FcuiTitleBar titleBar = new FcuiTitleBar("title");
            titleBar.UpdateTheme(LoadTheme("1").CurrentTheme, null);
            int height = titleBar.Height;
            FcuiBrowserToolStrip bar = new FcuiBrowserToolStrip("browser-bar");

            titleBar.AddBrowserToolBar(bar);
            titleBar.RemoveBrowserToolBar();
            titleBar.AddBrowserToolBar(bar);

            Assert.Equal(height + 25, titleBar.Height);
            titleBar.Dispose();
        }

        [Fact]
        public void MissingThemeFolderIsRefused()
        {
            Assert.ThrowsAny<IOException>(() => new ThemeManager().Load(Path.Combine(_dir, "missing")));
        }
    }
}

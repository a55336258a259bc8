using SyneVex;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The argument VelleRa starts the browser with: address + optional "pages" + fixed suffix.
    /// </summary>
    public class SyneVexTests
    {
        private const string Suffix = "722F6F4D-1FD5-43ba-8CFB-BD70BB7B5DB2";

        [Theory]
        [InlineData("http://a.example/" + "pages" + Suffix, "http://a.example/", true)]
        [InlineData("http://a.example/pages/index.html" + Suffix, "http://a.example/pages/index.html", false)]
        [InlineData("http://a.example/", "", false)]
        public void LaunchArgument(string arg, string url, bool pages)
        {
            bool openPages;
            Assert.Equal(url, SyneVexCtrlr.ParseLaunchArgument(new string[] { arg }, out openPages));
            Assert.Equal(pages, openPages);
        }
    }
}

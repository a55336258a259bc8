using System;
using Kumaraji.Xml.Stxd;

#pragma warning disable 1591

namespace	VelleRa.ExtensionSetting
{
	public	abstract class	XmlNodeAttrBase
	{
		public	const	string	IsLocalhostWithoutProxy	= "is-localhost-without-proxy";
		public	const	string	Address	= "address";
		public	const	string	Port	= "port";
		public	const	string	IsDefault	= "is-default";
		public	const	string	Index	= "index";
		public	const	string	Name	= "name";
		public	const	string	Value	= "value";
		public	const	string	Id	= "id";
		public	const	string	ProgramPath	= "program-path";
        public const string ImagePath = "image-path";
		public	const	string	IsPopupBlock	= "is-popup-block";
		public	const	string	IsBlockPlaySound	= "is-block-play-sound";
		public	const	string	IsUseBand	= "is-use-band";
		public	const	string	PopupLevel	= "popup-level";
		public	const	string	IsAllowHttps	= "is-allow-https";
	}


	[Serializable]
	public	class	XmlNodeAttr	: XmlNodeAttrBase
	{
	}


    public abstract class XmlNodeNameBase
    {
        public const string Configuration = "configuration";
        public const string ProxySetting = "proxy-setting";
        public const string Proxy = "proxy";
        public const string ExcludeSites = "exclude-sites";
        public const string UrlPake = "url-pake";
        public const string UrlPakes = "url-pakes";
        public const string Pake = "pake";
        public const string Tools = "tools";
        public const string OutSideTool = "out-side-tool";
        public const string PopupBlocker = "popup-blocker";
        public const string AllowUrl = "allow-url";
        public const string Allow = "allow";
    }
}

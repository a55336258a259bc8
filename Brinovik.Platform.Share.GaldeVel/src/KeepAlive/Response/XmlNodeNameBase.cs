namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	/// <summary>
	/// <para>A constant data table class of static string for XML node name.</para>
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// <para>TagName: result</para>
		/// </summary>
		public const string Result = "result";
		/// <summary>
		/// <para>TagName: system-config</para>
		/// </summary>
		public const string SystemConfig = "system-config";
		/// <summary>
		/// <para>TagName: base-service</para>
		/// </summary>
		public const string BaseService = "base-service";
		/// <summary>
		/// <para>TagName: pushing-service</para>
		/// </summary>
		public const string PushingService = "pushing-service";
		/// <summary>
		/// <para>TagName: user-identity</para>
		/// </summary>
		public const string UserIdentity = "user-identity";
		/// <summary>
		/// <para>TagName: sso</para>
		/// </summary>
		public const string Sso = "sso";
		/// <summary>
		/// <para>TagName: pay-subscribe</para>
		/// </summary>
		public const string PaySubscribe = "pay-subscribe";
		/// <summary>
		/// <para>TagName: pay-types</para>
		/// </summary>
		public const string PayTypes = "pay-types";
		/// <summary>
		/// <para>TagName: cooperate-platforms</para>
		/// </summary>
		public const string CooperatePlatforms = "cooperate-platforms";
		/// <summary>
		/// <para>TagName: info-pushing-service</para>
		/// </summary>
		public const string InfoPushingService = "info-pushing-service";
		/// <summary>
		/// <para>TagName: infomations</para>
		/// </summary>
		public const string Infomations = "infomations";
		/// <summary>
		/// <para>TagName: side-window-infos</para>
		/// </summary>
		public const string SideWindowInfos = "side-window-infos";
		/// <summary>
		/// <para>TagName: status-bar-infos</para>
		/// </summary>
		public const string StatusBarInfos = "status-bar-infos";
		/// <summary>
		/// <para>TagName: icon-tray-infos</para>
		/// </summary>
		public const string IconTrayInfos = "icon-tray-infos";
		/// <summary>
		/// <para>TagName: simple-infomations</para>
		/// </summary>
		public const string SimpleInfomations = "simple-infomations";
		/// <summary>
		/// <para>TagName: func-pushing-service</para>
		/// </summary>
		public const string FuncPushingService = "func-pushing-service";
		/// <summary>
		/// <para>TagName: functions</para>
		/// </summary>
		public const string Functions = "functions";
		/// <summary>
		/// <para>TagName: function</para>
		/// </summary>
		public const string Function = "function";
	}
}

using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel
{
	namespace GetSystemConfig
	{
		namespace Response
		{
			///  <summary>
			/// 默认配置服务
			///  </summary>
			[System.Serializable]
			public class DefaultConfigService : Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.DefaultConfigServiceBase
			{
				/// <summary>
				/// 构造函数
				/// </summary>
				public DefaultConfigService() : base()
				{
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				public DefaultConfigService(IXmlDocument document) : base(document)
				{
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				/// <param name="parent"></param>
				public DefaultConfigService(IXmlDocument document, IXmlNode parent) : base(document, parent)
				{
				}
			}
		}
	}
}

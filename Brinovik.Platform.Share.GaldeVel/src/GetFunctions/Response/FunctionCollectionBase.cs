using System;
using System.Collections.Generic;



namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
    /// <summary>
    /// 为获取服务功能配置信息应答报文提供集合承载。
    /// 本类型由代码生成工具生成。
    /// </summary>
    [Serializable()]
	public abstract class FunctionCollectionBase : List<Function>
    {
	}
}

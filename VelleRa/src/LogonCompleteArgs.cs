using System;

namespace VelleRa
{
    /// <summary>
    /// 登录完成参数
    /// </summary>
    internal class LogonCompleteArgs : EventArgs
    {
        /// <summary>
        /// 结果
        /// </summary>
        public string Code;
    }
}

namespace VelleRa.Base
{
    /// <summary>
    /// 客户端出错处理工具类
    /// </summary>
    public class ClientErrorUtil
    {
        /// <summary>
        /// 显示普通的错误
        /// </summary>
        /// <param name="errorTitle">错误标题</param>
        /// <param name="content">内容</param>
        public static void ShowNormalError(string errorTitle, string content)
        {
        }

        /// <summary>
        /// 显示严重的错误
        /// </summary>
        /// <param name="errorTitle">错误标题</param>
        /// <param name="content">内容</param>
        public static void ShowCriticalError(string errorTitle, string content)
        {
        }

        /// <summary>
        /// 应用程序崩溃退出时调用
        /// </summary>
        public static void ShowCrashError()
        {
        }

    }
}

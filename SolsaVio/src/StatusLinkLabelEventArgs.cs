using System;

namespace SolsaVio
{
    /// <summary>
    /// 提供状态栏超链接事件的相关内容。
    /// </summary>
    [Serializable]
    public class StatusLinkLabelEventArgs : EventArgs
    {
        private string _linkUrl;

        /// <summary>
        /// 初始化类实例，指定要打开的URL。
        /// </summary>
        /// <param name="url">要打开的URL。</param>
        public StatusLinkLabelEventArgs(string url)
        {
            // The URL is stored as given, with no check. LinkUrl is settable, so a handler may
            // replace it.
            _linkUrl = url;
        }

        /// <summary>
        /// URL。
        /// </summary>
        public string LinkUrl { get { return _linkUrl; } set { _linkUrl = value; } }
    }
}

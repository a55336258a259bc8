/*
 * Carries a current value and a maximum for a progress notification; both are plain settable
 * integers with no range check, so a receiver must itself handle a zero maximum or a value above
 * the maximum before it computes a fraction.
 */
using System;

namespace SolsaVio
{
    /// <summary>
    /// 提供进度改变事件的相关内容。
    /// </summary>
    [Serializable]
    public class ProgressChangedEventArgs : EventArgs
    {
        private int _progress;
        private int _progressMax;
        
        /// <summary>
        /// 获取或设置最大值。
        /// </summary>
        public int ProgressMax { get { return _progressMax; } set { _progressMax = value; } }
        /// <summary>
        /// 获取或设置当前值。
        /// </summary>
        public int Progress { get { return _progress; } set { _progress = value; } }

        /// <summary>
        /// 使用当前值和最大值初始化对象。
        /// </summary>
        /// <param name="progress">当前值。</param>
        /// <param name="progressMax">最大值。</param>
        public ProgressChangedEventArgs(int progress, int progressMax)
        {
            _progress = progress;
            _progressMax = progressMax;
        }
    }
}

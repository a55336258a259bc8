using System;

namespace VelleRa
{
    /// <summary>
    /// 添加 OutSideTools 事件参数
    /// </summary>
    public class AddOutSideToolEventArgs : EventArgs
    {
        private string _userId;
        /// <summary>
        /// OutSideTools Id
        /// </summary>
        public string UserId
        {
            // Set from the tool's Id, not from any user value.
            get { return _userId; }
            set { _userId = value; }
        }

        private string _toolName;

        /// <summary>
        /// OutSideTools Name
        /// </summary>
        public string ToolName
        {
            get { return _toolName; }
            set { _toolName = value; }
        }
    }
}

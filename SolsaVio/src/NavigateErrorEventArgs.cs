/*
 * Carries the error code, message, URL and target frame of a failed navigation to event handlers.
 * Because it is a CancelEventArgs, it also has a Cancel flag that a handler can set.
 */
using System;

namespace SolsaVio
{
    /// <summary>
    /// NavigateErrorEventArgs クラスです．
    /// </summary>
    [Serializable]
    public class NavigateErrorEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// ErrorCode プロパティのプロパティ値を取得します．
        /// </summary>
        public string ErrorCode
        {
            get { return this._errorCode; }
        }

        /// <summary>
        /// ErrorMessage プロパティのプロパティ値を取得します．
        /// </summary>
        public string ErrorMessage
        {
            get { return this._errorMessage; }
        }

        public string Url
        {
            get { return this._url; }
        }

        public string TarggetFrame
        {
            get { return this._targgetFrame; }
        }
        /// <summary>
        /// These fields are written only by the constructor and have no setters, so the values are
        /// fixed once the object exists.
        /// </summary>
        private string _errorCode;
        private string _errorMessage;
        private string _url;
        private string _targgetFrame;
        /// <summary>
        /// NavigateErrorEventArgs を初期化します．
        /// </summary>
        /// <param name="errorCode">エラーコード．</param>
        /// <param name="errorMessage">メッセージ．</param>
        /// <param name="targetFrame">ターゲットフレーム．</param>
        public NavigateErrorEventArgs(string errorCode, string errorMessage, string url, string targetFrame)
        {
            // The arguments are stored as given and null is not rejected, so handlers may see null
            // values.
            this._errorCode = errorCode;
            this._errorMessage = errorMessage;
            this._url = url;
            this._targgetFrame = targetFrame;
        }
    }
}

namespace SolsaVio
{
    /// <summary>
    /// ScriptErrorEventArgs クラスです．
    /// </summary>
    public class ScriptErrorEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// ErrorLine プロパティのプロパティ値を取得します．
        /// </summary>
        public string ErrorLine
        {
            get { return this._ErrorLine; }
        }

        /// <summary>
        /// ErrorCharacter プロパティのプロパティ値を取得します．
        /// </summary>
        public string ErrorCharacter
        {
            get { return this._ErrorCharacter; }
        }

        /// <summary>
        /// ErrorCode プロパティのプロパティ値を取得します．
        /// </summary>
        public string ErrorCode
        {
            get { return this._ErrorCode; }
        }

        /// <summary>
        /// ErrorMessage プロパティのプロパティ値を取得します．
        /// </summary>
        public string ErrorMessage
        {
            get { return this._ErrorMessage; }
        }

        /// <summary>
        /// ErrorUrl プロパティのプロパティ値を取得します．
        /// </summary>
        public string ErrorUrl
        {
            get { return this._ErrorUrl; }
        }

        /// <summary>
        /// Line and character position stay strings as received and are never parsed to numbers.
        /// </summary>
        private string _ErrorLine;
        private string _ErrorCharacter;
        private string _ErrorCode;
        private string _ErrorMessage;
        private string _ErrorUrl;
        /// <summary>
        /// ScriptErrorEventArgs を初期化します．
        /// </summary>
        /// <param name="errorLine">行．</param>
        /// <param name="errorCharacter">文字位置．</param>
        /// <param name="errorCode">エラーコード．</param>
        /// <param name="errorMessage">エラーメッセージ．</param>
        /// <param name="errorUrl">URL．</param>
        public ScriptErrorEventArgs(string errorLine, string errorCharacter, string errorCode, string errorMessage, string errorUrl)
        {
            // Values are stored as given, so null can reach any property. Unlike
            // NavigateErrorEventArgs, this class is not marked Serializable.
            this._ErrorLine = errorLine;
            this._ErrorCharacter = errorCharacter;
            this._ErrorCode = errorCode;
            this._ErrorMessage = errorMessage;
            this._ErrorUrl = errorUrl;
        }
    }
}

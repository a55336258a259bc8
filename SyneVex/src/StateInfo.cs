/*
 * Pairs a download item's state with a text for it; the two are set independently and never
 * checked against each other.
 */
using SolsaVio;

namespace SyneVex
{
    internal class StateInfo
    {
        private string _stateText;
        private DownloadItemState _state;
        
        public DownloadItemState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string StateText
        {
            get { return _stateText; }
            set { _stateText = value; }
        }

        /// <summary>
        /// The empty constructor leaves State at its enum default and StateText null until a caller
        /// assigns them.
        /// </summary>
        public StateInfo()
        {

        }
    }
}

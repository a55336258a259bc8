/*
 * Keeps one shared PayUICtrlr that stores a PrimaryController and an IUIFactory for other code to
 * read. Both stay null until Initialize is called, and a later call replaces them.
 */
using VelleRa.Base;
using SolsaVio;
using VelleRa.Common;

namespace VelleRa
{
    public class PayUICtrlr
    {
        private static readonly object _syncRoot = new object();
        private static PayUICtrlr _payUICtrlr = null;

        private PrimaryController _appCtrl;
        private IUIFactory _iUIFactory;

        public static PayUICtrlr Instance
        {
            get
            {
                // Double-checked locking: the first check skips the lock once the instance exists,
                // and the check inside the lock keeps two threads from each creating one.
                if (_payUICtrlr != null)
                    return _payUICtrlr;
                lock (_syncRoot)
                {
                    if (_payUICtrlr == null)
                        _payUICtrlr = new PayUICtrlr();
                    return _payUICtrlr;
                }
            }
        }

        internal IUIFactory IUIFactory
        {
            get
            {
                return _iUIFactory;
            }
        }
		
		internal PrimaryController AppCtrl
		{
		    get
		    {
		        return _appCtrl;
			}
		}
        /// <summary>
        /// .ctor
        /// </summary>
        public PayUICtrlr()
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="primaryController"></param>
        /// <param name="iUIFactory"></param>
        public void Initialize(PrimaryController primaryController, IUIFactory iUIFactory)
        {
            _appCtrl = primaryController;
            _iUIFactory = iUIFactory;
        }
    }
}

/*
 * Holds the process-wide cookie collection and a lazily created singleton. Once Initialize runs,
 * the singleton creates the configuration stack and each command handler, passing them all the
 * same controller so they register their commands. Handlers read Instance.SystemConfigStack for
 * service URLs and GlobeCookie for session cookies at execution time.
 */
namespace VelleRa
{
    using VelleRa.Common;
    using System.Net;

    public class VelleRaStack
    {
        private PrimaryController _clientCtrlr;

        /// <summary>
        /// Assigning does not replace the collection: each cookie in the value is added to the
        /// existing one, and CookieCollection.Add overwrites a cookie with the same name, domain
        /// and path. The value must not be null because it is enumerated.
        /// </summary>
        public static System.Net.CookieCollection GlobeCookie { get => _globeCookie;
            set
            {
                foreach (Cookie item in value)
                {
                    _globeCookie.Add(item);
                }
            }
        }
        public static CookieCollection _globeCookie = new CookieCollection();

        private static volatile VelleRaStack _velleRaStack = null;
        private static object _synRoot = new object();
        public static VelleRaStack Instance
        {
            get
            {
                // Double-checked locking: the unlocked test skips the lock once the instance
                // exists, and the second test inside the lock stops two threads from both creating
                // one. The field is volatile so that a thread does not see a stale null.
                if (_velleRaStack == null)
                {
                    lock (_synRoot)
                    {
                        if (_velleRaStack == null)
                        {
                            _velleRaStack = new VelleRaStack();
                        }
                    }
                }
                return _velleRaStack;
            }
        }

        public void Initialize(PrimaryController clientCtrlr)
        {
            _clientCtrlr = clientCtrlr;
            // SystemConfigStack is created here, so the property returns null until Initialize has
            // run. Handlers that build service URLs need it set before their commands execute.
            _systemConfigStack = new SystemConfigStack();
            _systemConfigStack.Initialize(clientCtrlr);

            _registrarStack = new RegistrarStack();
            _registrarStack.Initialize(clientCtrlr);

            _keepAlive = new KeepAlive();
            _keepAlive.Initialize(clientCtrlr);

            _userMgmtStack = new UserMgmtStack();
            _userMgmtStack.Initialize(clientCtrlr);

            _functionPushingStack = new FunctionPushingStack();
            _functionPushingStack.Initialize(clientCtrlr);

            _infoPushingStack = new InfoPushingStack();
            _infoPushingStack.Initialize(clientCtrlr);

            _resourceStack = new ResourceStack();
            _resourceStack.Initialize(clientCtrlr);

            _liveUpdateStack = new LiveUpdateStack();
            _liveUpdateStack.Initialize(clientCtrlr);

            _paySupportStack = new PaySupportStack();
            _paySupportStack.Initialize(clientCtrlr);

            _shareCredential = new ShareCredential();
            _shareCredential.Initialize(clientCtrlr);

            _validateCodeStack = new ValidateCodeStack();
            _validateCodeStack.Initialize(clientCtrlr);

            _bjStack = new BJStack();
            _bjStack.Initialize(clientCtrlr);
        }

        private SystemConfigStack _systemConfigStack;
        internal SystemConfigStack SystemConfigStack
        {
            get { return _systemConfigStack; }
        }

        private RegistrarStack _registrarStack;

        private KeepAlive _keepAlive;

        private UserMgmtStack _userMgmtStack;
        private FunctionPushingStack _functionPushingStack;
        private InfoPushingStack _infoPushingStack;
        private ResourceStack _resourceStack;
        private LiveUpdateStack _liveUpdateStack;
        private PaySupportStack _paySupportStack;
        private ShareCredential _shareCredential;
        private ValidateCodeStack _validateCodeStack;
        private BJStack _bjStack;
    }
}

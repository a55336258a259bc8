using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader
{
    /// <summary>
    /// LoginUserInfor class defines all the properities and methods of login user's infors.
    /// </summary>
    public class LoginUserInfor
    {
        private string _userName;
        private string _nickName;
        private string _passWord;
        private bool _autoSave;
        private bool _autoLogin;
        private bool _sync;
        /// <summary>
        /// SyncTime is an int here, while the roamed "SyncTime" value arrives as a string.
        /// </summary>
        private int _syncTime;

        /// <summary>
        /// The topic flags default to false when not set.
        /// </summary>
        private bool _news;
        private bool _life;
        private bool _movie;
        private bool _sport;
        private bool scienceTechnology;
        private bool _music;
        private bool _finance;
        private bool _health;
        private bool _houseHold;

        /// <summary>
        /// Value for user name
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Value for nickname
        /// </summary>
        public string NickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }

        /// <summary>
        /// Value for password
        /// </summary>
        public string PassWord
        {
            get { return _passWord; }
            set { _passWord = value; }
        }

        /// <summary>
        /// Value for whether save password
        /// </summary>
        public bool AutoSave
        {
            get { return _autoSave; }
            set { _autoSave = value; }
        }

        /// <summary>
        /// Value for whether auto login
        /// </summary>
        public bool AutoLogin
        {
            get { return _autoLogin; }
            set { _autoLogin = value; }
        }

        /// <summary>
        /// Value for sync
        /// </summary>
        public bool Sync
        {
            get { return _sync; }
            set { _sync = value; }
        }

        /// <summary>
        /// Value for SyncTime
        /// </summary>
        public int SyncTime
        {
            get { return _syncTime; }
            set { _syncTime = value; }
        }

        /// <summary>
        /// Value for news
        /// </summary>
        public bool News
        {
            get { return _news; }
            set { _news = value; }
        }

        /// <summary>
        /// Value for house-hold
        /// </summary>
        public bool HouseHold
        {
            get { return _houseHold; }
            set { _houseHold = value; }
        }

        /// <summary>
        /// Value for finance
        /// </summary>
        public bool Finance
        {
            get { return _finance; }
            set { _finance = value; }
        }

        /// <summary>
        /// Value for sport
        /// </summary>
        public bool Sport
        {
            get { return _sport; }
            set { _sport = value; }
        }

        /// <summary>
        /// Value for music
        /// </summary>
        public bool Music
        {
            get { return _music; }
            set { _music = value; }
        }

        /// <summary>
        /// Value for science-technology
        /// </summary>
        public bool ScienceTechnology
        {
            get { return scienceTechnology; }
            set { scienceTechnology = value; }
        }

        /// <summary>
        /// Value for health
        /// </summary>
        public bool Health
        {
            get { return _health; }
            set { _health = value; }
        }

        /// <summary>
        /// Value for movie
        /// </summary>
        public bool Movie
        {
            get { return _movie; }
            set { _movie = value; }
        }

        /// <summary>
        /// Value for life
        /// </summary>
        public bool Life
        {
            get { return _life; }
            set { _life = value; }
        }

        /// <summary>
        /// Constructs the LoginUserInfor
        /// </summary>
        public LoginUserInfor()
        {
        }
    }
}

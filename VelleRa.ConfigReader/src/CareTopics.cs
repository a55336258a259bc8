using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader
{
    /// <summary>
    /// CareTopics class defines all the properities and methods of login user's topics infors.
    /// </summary>
    public class CareTopics
    {
        private bool _news;
        private bool _life;
        /// <summary>
        /// The field names mix a leading underscore with none, as with scienceTechnology. Each
        /// property maps to the field of the same topic.
        /// </summary>
        private bool _movie;
        private bool _sport;
        private bool scienceTechnology;
        private bool _music;
        private bool _finance;
        private bool _health;
        private bool _houseHold;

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
    }
}

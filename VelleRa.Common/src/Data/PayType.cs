using System;

namespace VelleRa.Common
{
    /// <summary>
    /// A way of paying the platform offers.
    /// </summary>
    [Serializable]
    public class PayType
    {
        private string _name;
        private string _displayName;
        private string _description;
        private string _maxAmount;

        /// <summary>Its code, such as "IVR".</summary>
        public string Name { get { return _name; } set { _name = value; } }
        public string DisplayName { get { return _displayName; } set { _displayName = value; } }
        public string Description { get { return _description; } set { _description = value; } }
        /// <summary>The largest amount that can be paid this way, as text.</summary>
        public string MaxAmount { get { return _maxAmount; } set { _maxAmount = value; } }
    }
}

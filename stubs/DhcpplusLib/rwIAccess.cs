// Stand-in for the DHCP+ access COM object (DhcpplusLib, class rwIAccessClass) that the dialer's
// DhcpPlusConnection logs on through. Written from that caller: only the members it uses. It keeps
// its properties and one session in memory and contacts no access server: a logon with a user name
// and a password goes on line, one without them fails with an error code and its text.
using System.Collections.Generic;

namespace DhcpplusLib
{
    /// <summary>Property ids of setDwProperty / setStrProperty.</summary>
    public enum Property
    {
        STRUSERNAME = 1003,
        STRPASSWORD = 1004,
        DWNETWORKCARD = 1007,
        STRSERVIP = 1011
    }

    public class rwIAccessClass
    {
        // Connection status: 0 not connected, 1 connecting, 2 connected, 3 disconnecting, 4 disconnected.
        private int _status;
        private int _lastError;
        private Dictionary<int, string> _strProperties = new Dictionary<int, string>();
        private Dictionary<int, int> _dwProperties = new Dictionary<int, int>();

        public const int ERROR_NO_ACCOUNT = 801;
        public const int ERROR_ALREADY_ONLINE = 802;

        public void setDwProperty(int property, int value)
        {
            _dwProperties[property] = value;
        }

        public void setStrProperty(int property, ref string value)
        {
            _strProperties[property] = value;
        }

        public int getDwConnectionStatus()
        {
            return _status;
        }

        public bool login()
        {
            if (_status == 2)
            {
                _lastError = ERROR_ALREADY_ONLINE;
                return false;
            }
            if (string.IsNullOrEmpty(GetStr(Property.STRUSERNAME)) || string.IsNullOrEmpty(GetStr(Property.STRPASSWORD)))
            {
                _lastError = ERROR_NO_ACCOUNT;
                _status = 4;
                return false;
            }
            _lastError = 0;
            _status = 2;
            return true;
        }

        public bool logout(bool notify)
        {
            if (_status != 2)
            {
                return false;
            }
            _status = 4;
            return true;
        }

        public int getLastErrorCode()
        {
            return _lastError;
        }

        public void getErrorDetailInfo(int errorCode, ref string detail, int size)
        {
            string text;
            switch (errorCode)
            {
                case ERROR_NO_ACCOUNT:
                    text = "The user name or the password is empty.";
                    break;
                case ERROR_ALREADY_ONLINE:
                    text = "Already on line.";
                    break;
                default:
                    text = "DHCP+ error " + errorCode + ".";
                    break;
            }
            detail = text.Length > size ? text.Substring(0, size) : text;
        }

        private string GetStr(Property property)
        {
            string value;
            return _strProperties.TryGetValue((int)property, out value) ? value : null;
        }
    }
}

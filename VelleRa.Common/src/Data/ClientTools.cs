using System;

namespace VelleRa.Common
{
    /// <summary>
    /// A built-in tool of the client, by id and display text.
    /// </summary>
    [Serializable]
    public class ClientTools
    {
        private string _id;
        private string _text;

        public string Id { get { return _id; } set { _id = value; } }
        public string Text { get { return _text; } set { _text = value; } }
    }
}

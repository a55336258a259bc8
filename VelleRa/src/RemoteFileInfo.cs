/*
 * Holds what the download probe reports about a remote file: its name, its size in bytes (default
 * 0), its MIME type and whether it accepts range requests (default false). ManagerProxy reads the
 * name and size from it.
 */
namespace VelleRa
{
    /// <summary>
    /// 文件信息对象
    /// </summary>
    public class RemoteFileInfo
    {
        private string _name;
        private long _size = 0;
        private string _mimeType;
        private bool _acceptRange = false;

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public long Size
        {
            get { return this._size; }
            set { this._size = value; }
        }

        public string MimeType
        {
            get { return this._mimeType; }
            set { this._mimeType = value; }
        }

        public bool AcceptRange
        {
            get { return this._acceptRange; }
            set { this._acceptRange = value; }
        }

        public RemoteFileInfo()
        {

        }
    }
}

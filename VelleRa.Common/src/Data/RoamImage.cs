using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace VelleRa.Common
{
    /// <summary>
    /// An image that crosses between the two programs: it travels as its encoded bytes and
    /// GetImage makes a new Image from them (null when there is none).
    /// </summary>
    [Serializable]
    public class RoamImage
    {
        private byte[] _data;

        /// <summary>
        /// An image from its file bytes (PNG, GIF, JPEG, BMP or ICO).
        /// </summary>
        public RoamImage(byte[] data)
        {
            _data = data;
        }

        public RoamImage(Image image)
        {
            if (image != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    _data = stream.ToArray();
                }
            }
        }

        public Image GetImage()
        {
            if (_data == null || _data.Length == 0)
            {
                return null;
            }
            try
            {
                using (MemoryStream stream = new MemoryStream(_data))
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (ArgumentException)
            {
                using (Icon icon = new Icon(new MemoryStream(_data)))
                {
                    return icon.ToBitmap();
                }
            }
        }
    }
}

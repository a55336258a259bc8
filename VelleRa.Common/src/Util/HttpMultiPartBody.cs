using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

namespace VelleRa.Common
{
    /// <summary>
    /// One part of a multipart reply: its headers (names compared without case) and its bytes.
    /// </summary>
    [Serializable]
    public class HttpMultiPartItem
    {
        private NameValueCollection _headers = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
        private byte[] _buffer = new byte[0];

        public NameValueCollection Headers
        {
            get { return _headers; }
        }

        public byte[] Buffer
        {
            get { return _buffer; }
            set { _buffer = value; }
        }
    }

    /// <summary>
    /// A multipart HTTP reply body (RFC 2046) split into its parts, in order.
    /// </summary>
    [Serializable]
    public class HttpMultiPartBody
    {
        private List<HttpMultiPartItem> _items = new List<HttpMultiPartItem>();

        public HttpMultiPartBody()
        {
        }

        /// <summary>
        /// Splits body by the boundary named in contentType (multipart/...; boundary=...).
        /// </summary>
        public HttpMultiPartBody(byte[] body, string contentType)
        {
            string boundary = GetBoundary(contentType);
            if (string.IsNullOrEmpty(boundary))
            {
                throw new FormatException("Not a multipart body: " + contentType);
            }

            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            int start = IndexOf(body, delimiter, 0);
            while (start >= 0)
            {
                int partStart = start + delimiter.Length;
                // "--" right after a delimiter closes the body.
                if (partStart + 1 < body.Length && body[partStart] == '-' && body[partStart + 1] == '-')
                {
                    break;
                }
                partStart = SkipLineBreak(body, partStart);
                int next = IndexOf(body, delimiter, partStart);
                if (next < 0)
                {
                    break;
                }
                // The line break before a delimiter belongs to the delimiter.
                int partEnd = next;
                if (partEnd >= 2 && body[partEnd - 2] == '\r' && body[partEnd - 1] == '\n')
                {
                    partEnd -= 2;
                }
                else if (partEnd >= 1 && body[partEnd - 1] == '\n')
                {
                    partEnd -= 1;
                }
                _items.Add(ParsePart(body, partStart, partEnd));
                start = next;
            }
        }

        public List<HttpMultiPartItem> Items
        {
            get { return _items; }
        }

        private static HttpMultiPartItem ParsePart(byte[] body, int start, int end)
        {
            HttpMultiPartItem item = new HttpMultiPartItem();
            int pos = start;
            while (pos < end)
            {
                int lineEnd = IndexOf(body, new byte[] { (byte)'\n' }, pos);
                if (lineEnd < 0 || lineEnd > end)
                {
                    lineEnd = end;
                }
                string line = Encoding.UTF8.GetString(body, pos, lineEnd - pos).TrimEnd('\r');
                pos = Math.Min(lineEnd + 1, end);
                if (line.Length == 0)
                {
                    break;
                }
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    item.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            byte[] buffer = new byte[end - pos];
            Array.Copy(body, pos, buffer, 0, buffer.Length);
            item.Buffer = buffer;
            return item;
        }

        private static string GetBoundary(string contentType)
        {
            if (string.IsNullOrEmpty(contentType))
            {
                return null;
            }
            foreach (string parameter in contentType.Split(';'))
            {
                string[] pair = parameter.Split(new char[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("boundary", StringComparison.OrdinalIgnoreCase))
                {
                    return pair[1].Trim().Trim('"');
                }
            }
            return null;
        }

        private static int SkipLineBreak(byte[] body, int pos)
        {
            if (pos < body.Length && body[pos] == '\r')
            {
                pos++;
            }
            if (pos < body.Length && body[pos] == '\n')
            {
                pos++;
            }
            return pos;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int start)
        {
            for (int i = start; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}

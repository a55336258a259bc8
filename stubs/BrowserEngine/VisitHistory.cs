// Part of the browser engine stand-in (see WebEngine.cs): the engine's own store of visited
// addresses (the IE URL history), shared by every engine and kept in a file under the user's
// application-data folder, so it lasts between runs and is seen by every process. An entry lasts
// DaysToKeep days after its last visit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace BrowserEngine
{
    /// <summary>One visited address.</summary>
    public class VisitEntry
    {
        public string Url;
        public string Title;
        public int Visits;
        public DateTime FirstVisit;
        public DateTime LastVisit;

        public DateTime Expires
        {
            get { return LastVisit.AddDays(VisitHistory.DaysToKeep); }
        }
    }

    public static class VisitHistory
    {
        public const int DaysToKeep = 20;

        private static readonly object _lock = new object();
        private static List<VisitEntry> _entries;
        private static DateTime _loadedStamp;

        public static string FilePath
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrowserEngine"), "history.txt");
            }
        }

        /// <summary>Every entry, the latest visit first.</summary>
        public static List<VisitEntry> GetEntries()
        {
            lock (_lock)
            {
                Load();
                List<VisitEntry> list = new List<VisitEntry>(_entries);
                list.Sort(delegate(VisitEntry a, VisitEntry b) { return b.LastVisit.CompareTo(a.LastVisit); });
                return list;
            }
        }

        /// <summary>Counts a visit of the address, keeping its latest title.</summary>
        public static void Record(string url, string title)
        {
            lock (_lock)
            {
                Load();
                DateTime now = DateTime.Now;
                VisitEntry entry = Find(url);
                if (entry == null)
                {
                    entry = new VisitEntry();
                    entry.Url = url;
                    entry.FirstVisit = now;
                    _entries.Add(entry);
                }
                entry.Title = title;
                entry.Visits++;
                entry.LastVisit = now;
                Save();
            }
        }

        public static void Delete(string url)
        {
            lock (_lock)
            {
                Load();
                string key = Normalize(url);
                _entries.RemoveAll(delegate(VisitEntry e) { return string.Equals(Normalize(e.Url), key, StringComparison.OrdinalIgnoreCase); });
                Save();
            }
        }

        public static void Clear()
        {
            lock (_lock)
            {
                Load();
                _entries.Clear();
                Save();
            }
        }

        private static VisitEntry Find(string url)
        {
            string key = Normalize(url);
            foreach (VisitEntry e in _entries)
            {
                if (string.Equals(Normalize(e.Url), key, StringComparison.OrdinalIgnoreCase))
                    return e;
            }
            return null;
        }

        private static string Normalize(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.AbsoluteUri : url;
        }

        /// <summary>Reads the file again when another engine (or process) wrote it since.</summary>
        private static void Load()
        {
            string path = FilePath;
            DateTime stamp = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
            if (_entries != null && stamp == _loadedStamp)
                return;
            _entries = new List<VisitEntry>();
            _loadedStamp = stamp;
            if (stamp == DateTime.MinValue)
                return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] f = line.Split('\t');
                if (f.Length < 5)
                    continue;
                VisitEntry e = new VisitEntry();
                e.Url = f[0];
                e.Title = f[1];
                e.Visits = int.Parse(f[2], CultureInfo.InvariantCulture);
                e.FirstVisit = new DateTime(long.Parse(f[3], CultureInfo.InvariantCulture), DateTimeKind.Local);
                e.LastVisit = new DateTime(long.Parse(f[4], CultureInfo.InvariantCulture), DateTimeKind.Local);
                if (e.Expires > DateTime.Now)
                    _entries.Add(e);
            }
        }

        private static void Save()
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            StringBuilder sb = new StringBuilder();
            foreach (VisitEntry e in _entries)
            {
                sb.Append(e.Url).Append('\t')
                  .Append((e.Title ?? string.Empty).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ')).Append('\t')
                  .Append(e.Visits.ToString(CultureInfo.InvariantCulture)).Append('\t')
                  .Append(e.FirstVisit.Ticks.ToString(CultureInfo.InvariantCulture)).Append('\t')
                  .Append(e.LastVisit.Ticks.ToString(CultureInfo.InvariantCulture)).Append('\n');
            }
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
            _loadedStamp = File.GetLastWriteTimeUtc(path);
        }
    }
}

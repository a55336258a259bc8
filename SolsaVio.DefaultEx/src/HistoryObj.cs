using System;
using System.Collections.Generic;
using BrowserEngine;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// The browsing history: the pages the browser engine has shown, the latest visit first. The
    /// store is the engine's own, shared by every browser and kept between runs, so any number of
    /// these objects see the same entries.
    /// </summary>
    public class HistoryObj : IHistoryObj
    {
        public List<HistoryItem> GetAll()
        {
            List<HistoryItem> items = new List<HistoryItem>();
            foreach (VisitEntry entry in VisitHistory.GetEntries())
            {
                HistoryItem item = new HistoryItem();
                item.Url = entry.Url;
                item.Title = entry.Title;
                item.VisitedTimes = entry.Visits;
                item.dtCreated = entry.FirstVisit;
                item.dtLastVisited = entry.LastVisit;
                item.dtLastUpdated = entry.LastVisit;
                item.dtExpires = entry.Expires;
                items.Add(item);
            }
            return items;
        }

        public void ClearAll()
        {
            VisitHistory.Clear();
        }

        public void DeleteUrl(string url)
        {
            VisitHistory.Delete(url);
        }
    }
}

/*
 * History store that lists HistoryItem entries, clears them all, or deletes entries by URL.
 */
using System.Collections.Generic;

namespace SolsaVio
{
    public interface IHistoryObj
    {
        List<HistoryItem> GetAll();
        void ClearAll();
        void DeleteUrl(string url);
    }
}

/*
 * Holds one entry of the history panel list, built from a HistoryItem. The item constructor copies
 * the title, the four timestamps and the visit count, derives the host and absolute link from the
 * URL, computes a frequency score, and finally builds a two-line tooltip from the title and link.
 * Every value is read-only after construction. The parameterless constructor leaves the strings
 * empty, the dates at the DateTime default and the Uri null.
 */
using System;
using System.Text;
using SolsaVio;
using VelleRa.Base;

namespace SyneVex
{
    /// <summary>
    /// 历史记录节点,历史记录面板中列表里的节点数据
    /// </summary>
    public class HistoryNode
    {
        /// <summary>
        /// 链接Uri
        /// </summary>
        private Uri _uri;

        /// <summary>
        /// 频繁度
        /// </summary>
        private int _frequency;

        /// <summary>
        /// 访问次数
        /// </summary>
        private int _visitedCount;

        /// <summary>
        /// 历史记录URI
        /// </summary>
        public Uri Uri
        {
            get { return _uri; }
        }
       

        /// <summary>
        /// 频繁度
        /// </summary>
        public float Frequency
        {
            // Returns the scaled integer score converted to float, not a raw visits-per-day rate.
            get { return _frequency; }
        }

        /// <summary>
        /// 访问次数
        /// </summary>
        public int VisitedCount
        {
            get { return _visitedCount; }
        }

        private string _link = string.Empty;
        /// <summary>
        /// 历史记录---网址
        /// </summary>
        public string Link
        {
            get
            {
                return _link;
            }
        }

        private string _title = string.Empty;
        /// <summary>
        /// 历史记录---主题
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
        }

        private string _site = string.Empty;
        /// <summary>
        /// 历史记录---站点
        /// </summary>
        public string Site
        {
            get
            {
                return _site;
            }
        }

        private string _toolTipText = string.Empty;
        /// <summary>
        /// 历史记录---完全显示的节点文本
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return _toolTipText;
            }
        }



        private DateTime _dtExpires = new DateTime();
        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime DtExpires
        {
            get { return _dtExpires; }
        }

        private DateTime _dtLastUpdated = new DateTime();
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime DtLastUpdated
        {
            get { return _dtLastUpdated; }
        }

        private DateTime _dtLastVisited = new DateTime();
        /// <summary>
        /// 最后访问时间
        /// </summary>
        public DateTime DtLastVisited
        {
            get { return _dtLastVisited; }
        }

        private DateTime _dtCreate = new DateTime();
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime DtCreate
        {
            get { return _dtCreate; }
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        public HistoryNode()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HistoryNode(HistoryItem item)
        {
            // A null item leaves every default in place and also skips SetToolTipText, which reads
            // _uri.AbsoluteUri and would fail on a null Uri.
            if (item == null)
            {
                return;
            }
            this._title = item.Title;
           
            // The Uri constructor throws for a null string or one that is not an absolute URI, so
            // such an item fails construction here.
            this._uri = new Uri(item.Url);
            if (this._uri != null)
            {
                this._site = this._uri.Host;
            }

            if (this._uri != null)
            {
                this._link = this._uri.AbsoluteUri;
            }
            this._visitedCount = item.VisitedTimes;

            this._dtExpires = item.dtExpires;                //到期时间
            this._dtLastUpdated = item.dtLastUpdated;        //上次更新时间
            this._dtLastVisited = item.dtLastVisited;        //上次访问时间
            this._dtCreate = item.dtCreated;              //创建时间

            // Today is midnight, so an item created earlier today gives a negative span whose Days
            // truncates to 0, and one created yesterday afternoon also gives 0.
            TimeSpan ts = System.DateTime.Today - this._dtCreate;
            int length = ts.Days;
            // A zero-day span counts as one day, so the division below never divides by zero.
            if (length == 0) length = 1;

            float fFrequency = ((float)this._visitedCount / (float)length);
            // Visits per day are scaled by 10000 and truncated: 5 visits over 2 days is 2.5,
            // stored as 25000; 1 visit over 3 days is 0.3333, stored as 3333.
            this._frequency = (int)(fFrequency * 10000);//访问频繁度，由访问次数和创建天数计算得出

            SetToolTipText();
        }

        /// <summary>
        /// 生成完整的节点文本
        /// </summary>
        private void SetToolTipText()
        {
            this._toolTipText = string.Empty;
           
            // The tooltip is the localized title caption plus the title, then CRLF, then the
            // localized link caption plus the absolute URI, so it shows as two lines.
            this._toolTipText = ResUtil.GetString(ResEnum.SyneVex, "History_Title") + this._title;

            this._toolTipText = this._toolTipText + "\r\n" + ResUtil.GetString(ResEnum.SyneVex, "History_Link") + this._uri.AbsoluteUri;

            
        }



    }
}

/*
 * Holds one payment result as settable string fields plus a Boolean Flag, with no defaults beyond
 * null strings and false.
 */
using System;

namespace SyneVex
{
    public class PayResultInfo
    {
        private String mPayType;
        private String mName;
        private String mPrice;
        private String mDescription;
        private Boolean mFlag;
        private String mResult;

        /// <summary>
        /// Creator reads and writes mPayType; no property is named PayType.
        /// </summary>
        public String Creator
        {
            set { mPayType = value; }
            get { return mPayType; }
        }


        public String Name
        {
            set { mName = value; }
            get { return mName; }
        }

        public String Price
        {
            set { mPrice = value; }
            get { return mPrice; }
        }

        public String Description
        {
            set { mDescription = value; }
            get { return mDescription; }
        }

        /// <summary>
        /// Stays false until set.
        /// </summary>
        public Boolean Flag
        {
            set { mFlag = value; }
            get { return mFlag; }
        }

        public String Result
        {
            set { mResult = value; }
            get { return mResult; }
        }
    }
}

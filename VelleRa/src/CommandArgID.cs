using System;

namespace VelleRa
{
    /// <summary>
    /// Keys of the data a pushed-function command carries: the platform stack's reply ("code",
    /// "res") and the lists the toolbar, side bar and settings read ("toollist", "tablist",
    /// "channellist").
    /// </summary>
    public static class CommandArgID
    {
        public const string CODE = "code";
        public const string RESULT = "res";
        public const string TOOLLIST = "toollist";
        public const string TABLIST = "tablist";
        public const string CHANNELLIST = "channellist";
    }
}

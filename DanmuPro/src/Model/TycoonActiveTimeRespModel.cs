/*
 * Models for active-time data. A shared base carries an int type and a long second stamp. One
 * subclass holds its data as a string-to-int dictionary, and the other holds a url and an md5
 * string. TycoonActiveTimesModel holds 24 string lists, one per hour slot, and can be serialized
 * through JsonSerialize.
 */
using Calabash.Serializer;
using CalabashIni;
using CalabashTools;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DanmuPro.Model
{
   public class TycoonActiveTimeRespModel
    {
       public int type { get; set; }//1 为从服务器返回 2为从cdn返回
       public long second_stamp { get; set; }
    }
     /// <summary>
     /// Same base fields, with data given as a dictionary from string keys to ints.
     /// </summary>
     public class TycoonServerActiveTimeRespModel: TycoonActiveTimeRespModel
    {
        public Dictionary<string,int> data { get; set; }
    }
    /// <summary>
    /// Same base fields, with data given as a nested object holding a url and an md5 string.
    /// </summary>
    public class TycoonCDNActiveTimeRespModel: TycoonActiveTimeRespModel
    {
        public CDNData data { get; set; }
        public class CDNData
        {
            public string url { get; set; }
            public string md5 { get; set; }
        }
    }
    /// <summary>
    /// Hours are numbered 1 to 24, with no Hour_0, and each slot is its own property holding a list
    /// of strings rather than an entry in an array.
    /// </summary>
    public class TycoonActiveTimesModel: JsonSerialize
    {
        public List<string> Hour_1 { get; set; }
        public List<string> Hour_2 { get; set; }
        public List<string> Hour_3 { get; set; }
        public List<string> Hour_4 { get; set; }
        public List<string> Hour_5 { get; set; }
        public List<string> Hour_6 { get; set; }
        public List<string> Hour_7 { get; set; }
        public List<string> Hour_8 { get; set; }
        public List<string> Hour_9 { get; set; }
        public List<string> Hour_10 { get; set; }
        public List<string> Hour_11 { get; set; }
        public List<string> Hour_12 { get; set; }
        public List<string> Hour_13 { get; set; }
        public List<string> Hour_14 { get; set; }
        public List<string> Hour_15 { get; set; }
        public List<string> Hour_16 { get; set; }
        public List<string> Hour_17 { get; set; }
        public List<string> Hour_18 { get; set; }
        public List<string> Hour_19 { get; set; }
        public List<string> Hour_20 { get; set; }
        public List<string> Hour_21 { get; set; }
        public List<string> Hour_22 { get; set; }
        public List<string> Hour_23 { get; set; }
        public List<string> Hour_24 { get; set; }

        /// <summary>
        /// Every list starts empty rather than null, so a new instance can be enumerated or added
        /// to without null checks.
        /// </summary>
        public TycoonActiveTimesModel()
        {
            Hour_1 = new List<string>();
            Hour_2 = new List<string>();
            Hour_3 = new List<string>();
            Hour_4 = new List<string>();
            Hour_5 = new List<string>();
            Hour_6 = new List<string>();
            Hour_7 = new List<string>();
            Hour_8 = new List<string>();
            Hour_9 = new List<string>();
            Hour_10 = new List<string>();
            Hour_11 = new List<string>();
            Hour_12 = new List<string>();
            Hour_13 = new List<string>();
            Hour_14 = new List<string> ();
            Hour_15 = new List<string> ();
            Hour_16 = new List<string> ();
            Hour_17 = new List<string> ();
            Hour_18 = new List<string> ();
            Hour_19 = new List<string> ();
            Hour_20 = new List<string> ();
            Hour_21 = new List<string> ();
            Hour_22 = new List<string> ();
            Hour_23 = new List<string> ();
            Hour_24 = new List<string> ();
        }
    }
}

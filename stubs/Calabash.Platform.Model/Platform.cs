// Stand-in for the maker's Calabash.Platform.Model (not shipped): what the Daemon tells about the
// platform of the room: its gifts and currencies, faces, join actions and room properties.
using System.Collections.Generic;

namespace Calabash.Platform.Model
{
    public class Gift
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Nickname { get; set; }
        public List<Money> Prices { get; set; } = new List<Money>();
    }

    /// <summary>
    /// Platform ids as their names (DanmuPro compares ClientProxy.PlatformId with PlatformId.X.ToString()).
    /// </summary>
    public enum PlatformId
    {
        TencentMobile
    }

    public class Currency
    {
        public string Name { get; set; }
    }

    public class Money
    {
        public Currency Current { get; set; }
        public decimal Value { get; set; }
    }

    public class Face
    {
        public string Tag { get; set; }
        public string DisplayText { get; set; }
        public List<Image> Images { get; set; } = new List<Image>();
    }

    /// <summary>A join action or means of transport of the platform.</summary>
    public class Action
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A property of the room (audience, followers, gifts...) as the platform shows it.</summary>
    public class DisplayProperty
    {
        public PropertyType Type { get; set; }
        public string DisplayText { get; set; }
        public string ValueUint { get; set; }
    }

    /// <summary>
    /// Kind of a room property. The spellings of "none" that DanmuPro's versions call share one value.
    /// </summary>
    public enum PropertyType
    {
        None = 0,
        NONE = None,
        Unknown = None,
        UNKNOW = None,
        IsEmptyOrDefault = None,
        Number = 1,
        Decimal = 2,
        Gift = 3,
        SCORE = 4,
        ShowGiftScore = 5,
        HasTitle = 6,
        NumberFollowWithDetail = 7,
        in_monster = 8,
        Bilibili = 9,
        Read = 10
    }

    /// <summary>Keys of the tycoon banner texts.</summary>
    public static class TycoonType
    {
        public const int Desktop_Total = 1001;
    }

    /// <summary>Return codes of the speech engine.</summary>
    public enum ErrorCode
    {
        MSP_SUCCESS = 0
    }
}

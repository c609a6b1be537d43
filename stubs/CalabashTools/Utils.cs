// Stands in for small helpers of the maker's CalabashTools library: GuidBLL, NumberUtils, StringBLL, OSVersionBLL, Contact,
// TimeKEY, BannerAdvlistModel.
using System;
using System.Linq;

namespace CalabashTools
{
    public static class GuidBLL
    {
        /// <summary>First group of a new guid, e.g. "3f2504e0".</summary>
        public static string GetGuidPrefix()
        {
            return Guid.NewGuid().ToString().Split('-')[0];
        }

        /// <summary>Last group of a new guid, e.g. "00c04fd430c8".</summary>
        public static string GetGuidSuffix()
        {
            return Guid.NewGuid().ToString().Split('-')[4];
        }

        /// <summary>First and last group of one new guid.</summary>
        public static string GetGuidPresuffix()
        {
            string[] parts = Guid.NewGuid().ToString().Split('-');
            return parts[0] + parts[4];
        }
    }

    public static class NumberUtils
    {
        private static readonly Random Rand = new Random();

        /// <summary>A random number in [0, max).</summary>
        public static int RandomInt(int max)
        {
            lock (Rand) return Rand.Next(max);
        }

        /// <summary>A random number in [min, max).</summary>
        public static int RandomInt(int min, int max)
        {
            lock (Rand) return Rand.Next(min, max);
        }

        /// <summary>The value rounded to one decimal.</summary>
        public static decimal EstimateValue1(decimal value)
        {
            return Math.Round(value, 1, MidpointRounding.AwayFromZero);
        }

        public static double EstimateValue(double value, int digits)
        {
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>True when text is one or more digits.</summary>
        public static bool IsNumberic(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }
    }

    public static class StringBLL
    {
        public static string Replace(string text, string oldValue, string newValue)
        {
            return text == null ? null : text.Replace(oldValue, newValue);
        }
    }

    public static class OSVersionBLL
    {
        /// <summary>The system's name, e.g. "Windows 7".</summary>
        public static string Name
        {
            get
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform != PlatformID.Win32NT) return os.VersionString;
                Version v = os.Version;
                if (v.Major == 5) return "Windows XP";
                if (v.Major == 6 && v.Minor == 0) return "Windows Vista";
                if (v.Major == 6 && v.Minor == 1) return "Windows 7";
                if (v.Major == 6 && v.Minor == 2) return "Windows 8";
                if (v.Major == 6 && v.Minor == 3) return "Windows 8.1";
                return "Windows " + v.Major;
            }
        }
    }

    /// <summary>The maker's customer-service contact, fetched from its site.</summary>
    public static class Contact
    {
        public static string qqNumber = "";
        public static string qqLink = "";

        public static string HttpGetConnectToServerForQQ(string url)
        {
            return Network.HttpGetConnectToServer(url).Trim();
        }
    }

    /// <summary>Periods of the day, as flags.</summary>
    public enum TimeKEY
    {
        kHour_1_4 = 1,
        kHour_5_8 = 2,
        kHour_9_12 = 4,
        kHour_13_16 = 8,
        kHour_17_18 = 16,
        kHour_19_24 = 32
    }

    /// <summary>A banner text with its link.</summary>
    public class BannerAdvlistModel : IJsonSerialize
    {
        public string Text { get; set; }
        public string Herf { get; set; }
    }
}

// Stand-in for the maker's Calabash.Platform.Model (not shipped): the viewer who sent a comment.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calabash.Platform.Model
{
    public class User
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string NickName { get; set; }
        public string FaceUrl { get; set; }
        public string FaceUrlDefault { get; set; }
        public UserRole Role { get; set; } = UserRole.Audience;
        public UserGrade Grade { get; set; }
        public List<UserTitle> Titles { get; set; } = new List<UserTitle>();
        public string Vip { get; set; }
    }

    /// <summary>
    /// The viewer's role in the room; ToString() gives its name as the overlay shows it (观众, 主播,
    /// 房管, 超管), and it converts to and from its number (the sign-in service keeps that).
    /// DanmuPro calls each role under several spellings (its files come from several versions); the
    /// spellings of one role are one instance. In JSON it is its number, as the enum it replaces was.
    /// </summary>
    [JsonConverter(typeof(UserRoleJsonConverter))]
    public sealed class UserRole : IConvertible
    {
        public static readonly UserRole Audience = new UserRole(0, "观众");
        public static readonly UserRole AUDIENCE = Audience, USER = Audience, Viewer = Audience;
        public static readonly UserRole Anchor = new UserRole(1, "主播");
        public static readonly UserRole ANCHOR = Anchor;
        public static readonly UserRole Manager = new UserRole(2, "房管");
        public static readonly UserRole MANAGER = Manager, RoomManager = Manager, Assistant = Manager, Admin = Manager, ADMIN = Manager;
        public static readonly UserRole Super = new UserRole(3, "超管");
        public static readonly UserRole SUPER = Super, SuperManager = Super, SUPERMANAGER = Super, SUPER_MANAGER = Super,
            SuperAssistant = Super, SuperAdmin = Super, 超管 = Super;
        private static readonly UserRole[] All = { Audience, Anchor, Manager, Super };

        private readonly int value;
        private readonly string name;

        private UserRole(int value, string name)
        {
            this.value = value;
            this.name = name;
        }

        /// <summary>The role of that number; a number no role has keeps its digits as its name.</summary>
        public static explicit operator UserRole(int value)
        {
            return value >= 0 && value < All.Length ? All[value] : new UserRole(value, value.ToString());
        }

        public static bool operator ==(UserRole a, UserRole b)
        {
            return Equals(a, b);
        }

        public static bool operator !=(UserRole a, UserRole b)
        {
            return !Equals(a, b);
        }

        public override bool Equals(object obj)
        {
            return obj is UserRole other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value;
        }

        public override string ToString()
        {
            return name;
        }

        // Convert.ToInt32(role) gives its number, Convert.ToString(role) its name.
        private IConvertible Number => value;
        TypeCode IConvertible.GetTypeCode() => TypeCode.Object;
        string IConvertible.ToString(IFormatProvider provider) => name;
        bool IConvertible.ToBoolean(IFormatProvider provider) => Number.ToBoolean(provider);
        char IConvertible.ToChar(IFormatProvider provider) => Number.ToChar(provider);
        sbyte IConvertible.ToSByte(IFormatProvider provider) => Number.ToSByte(provider);
        byte IConvertible.ToByte(IFormatProvider provider) => Number.ToByte(provider);
        short IConvertible.ToInt16(IFormatProvider provider) => Number.ToInt16(provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => Number.ToUInt16(provider);
        int IConvertible.ToInt32(IFormatProvider provider) => Number.ToInt32(provider);
        uint IConvertible.ToUInt32(IFormatProvider provider) => Number.ToUInt32(provider);
        long IConvertible.ToInt64(IFormatProvider provider) => Number.ToInt64(provider);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => Number.ToUInt64(provider);
        float IConvertible.ToSingle(IFormatProvider provider) => Number.ToSingle(provider);
        double IConvertible.ToDouble(IFormatProvider provider) => Number.ToDouble(provider);
        decimal IConvertible.ToDecimal(IFormatProvider provider) => Number.ToDecimal(provider);
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => Number.ToDateTime(provider);
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => Number.ToType(conversionType, provider);
    }

    public class UserRoleJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(UserRole);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => reader.TokenType == JsonToken.Null ? null : (UserRole)Convert.ToInt32(reader.Value);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            => writer.WriteValue(Convert.ToInt32(value));
    }

    public class UserGrade
    {
        public int Level { get; set; }
        public string Text { get; set; }
    }

    public class UserTitle
    {
        public string Title { get; set; }
        public string Level { get; set; }
        /// <summary>e.g. "图片头衔" for a title shown as pictures.</summary>
        public string TitleType { get; set; }
        public List<Image> Images { get; set; } = new List<Image>();
    }

    public class Image
    {
        public string Url { get; set; }
        public string PhysicalPath { get; set; }
    }
}

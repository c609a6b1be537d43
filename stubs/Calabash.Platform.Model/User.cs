// Stand-in for the maker's Calabash.Platform.Model (not shipped): the viewer who sent a comment.
using System.Collections.Generic;

namespace Calabash.Platform.Model
{
    public class User
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string NickName { get; set; }
        public string FaceUrl { get; set; }
        public string FaceUrlDefault { get; set; }
        public UserRole Role { get; set; }
        public UserGrade Grade { get; set; }
        public List<UserTitle> Titles { get; set; } = new List<UserTitle>();
        public string Vip { get; set; }
    }

    /// <summary>
    /// The viewer's role in the room. 007 calls each role under several spellings (its files come
    /// from several versions); the spellings of one role share its value.
    /// </summary>
    public enum UserRole
    {
        Audience = 0,
        AUDIENCE = Audience,
        USER = Audience,
        Viewer = Audience,
        Anchor = 1,
        ANCHOR = Anchor,
        Manager = 2,
        MANAGER = Manager,
        RoomManager = Manager,
        Assistant = Manager,
        Admin = Manager,
        ADMIN = Manager,
        Super = 3,
        SUPER = Super,
        SuperManager = Super,
        SUPERMANAGER = Super,
        SUPER_MANAGER = Super,
        SuperAssistant = Super,
        SuperAdmin = Super,
        超管 = Super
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

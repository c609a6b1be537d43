/*
 * Holds per-platform default display settings as a tree of plain objects rooted at
 * DefaultConfigModel, which keeps a set of PlatformConf entries. Each PlatformConf carries a
 * PlatformId and six child blocks. Three of them are view blocks (Desktop, OBS, FullScreen), and
 * each view holds Danmu, Gift, Follow, Join and SignInBlock settings made of boolean show flags
 * and a Format string. The others are the flat Read, Speak and SignIn blocks. Every constructor
 * creates its children, so building one PlatformConf allocates the whole subtree with no null
 * branches. Callers find an entry with SelectPlatformConfByPlatformId and turn any level into text
 * through Serialize, which hands the object to SerializeJson.
 */
using Calabash.Tools.Model.Serialize;
using CalabashTools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DanmuPro.Model
{
    /// <summary>
    /// Root of the settings tree. Its constructor is the only public one in the file, and it starts
    /// with an empty PlatformConfs set. It holds no platform entries until a caller adds them.
    /// </summary>
    class DefaultConfigModel:IJsonSerialize
    {
        /// <summary>
        /// One platform's complete settings, identified by PlatformId. Creating an instance also
        /// builds the Desktop, OBS, FullScreen, Read, Speak and SignIn subtrees, so code reading a
        /// fresh instance can go down any chain such as DesktopConf.DanmuConf.FansConf.Format
        /// without null checks.
        /// </summary>
        internal class PlatformConf : IJsonSerialize
        {
            /// <summary>
            /// Key used by SelectPlatformConfByPlatformId, which compares it with ordinal,
            /// case-sensitive string equality. An entry whose id is null or empty can never be
            /// returned by that lookup.
            /// </summary>
            public string PlatformId { get; set; }
            /// <summary>
            /// DesktopConf, OBSConf and FullScreenConf have the same member layout but are three
            /// unrelated nested types. A settings object from one view cannot be assigned to
            /// another view's property, and a new flag has to be added to each view separately.
            /// </summary>
            public Desktop DesktopConf { get; set; }
            public OBS OBSConf { get; set; }
            public FullScreen FullScreenConf { get; set; }
            public Read ReadConf { get; set; }
            public Speak SpeakConf { get; set; }
            /// <summary>
            /// This property is of type SignIn, which holds only FreeUnit. It is not the
            /// SignInBlock type used by the view classes, even though the property name is the
            /// same.
            /// </summary>
            public SignIn SignInConf { get; set; }
            /// <summary>
            /// Settings for the Desktop view. Each child block gets its own type nested here,
            /// except sign-in, which uses the shared SignInBlock.
            /// </summary>
            internal class Desktop
            {
                public Danmu DanmuConf { get; set; }
                public Gift GiftConf { get; set; }
                public Follow FollowConf { get; set; }
                public Join JoinConf { get; set; }
                /// <summary>
                /// SignInBlock is declared once at the DefaultConfigModel level and used by all
                /// three views. A member added to it therefore appears in Desktop, OBS and
                /// FullScreen at the same time.
                /// </summary>
                public SignInBlock SignInConf { get; set; }

                /// <summary>
                /// When the constructor body runs, every auto-property is still null, so each
                /// branch creates a fresh child. An assignment made through a setter afterwards
                /// replaces that default instance.
                /// </summary>
                internal Desktop()
                {
                    if (this.DanmuConf == null)
                    {
                        // The Desktop qualifier makes sure this view's own nested Danmu is built.
                        // The OBS and FullScreen constructors do the same with their own
                        // qualifiers.
                        this.DanmuConf = new Desktop.Danmu();
                    }
                    if (this.GiftConf == null)
                    {
                        this.GiftConf = new Desktop.Gift();
                    }
                    if (this.FollowConf == null)
                    {
                        this.FollowConf = new Desktop.Follow();
                    }
                    if (this.JoinConf == null)
                    {
                        this.JoinConf = new Desktop.Join();
                    }
                    if(this.SignInConf == null)
                    {
                        // There is no SignInBlock nested in Desktop, so the name resolves to
                        // DefaultConfigModel.SignInBlock.
                        this.SignInConf = new SignInBlock();
                    }
                }
                internal class RoomInfo
                {
                    public bool IsRoomFansShow { get; set; }
                    public bool IsRoomFollowShow { get; set; }
                    public bool IsRoomGiftShow { get; set; }
                }

                /// <summary>
                /// Danmu settings split by sender kind. Fans, Anchor, Super and Manager are four
                /// separate types with identical members, so each kind can be configured on its
                /// own.
                /// </summary>
                internal class Danmu
                {
                    public Fans FansConf { get; set; }
                    public Anchor AnchorConf { get; set; }
                    public Super SuperConf { get; set; }
                    public Manager ManagerConf { get; set; }

                    /// <summary>
                    /// Creates all four sender blocks. After new Danmu(), every flag in them is
                    /// false and every Format is "".
                    /// </summary>
                    internal Danmu()
                    {
                        if(this.FansConf == null)
                        {
                            // Inside Danmu the unqualified name Fans binds to Danmu.Fans, the
                            // closest enclosing declaration, and not to Join.Fans. Join's
                            // constructor uses the Join qualifier for the same reason.
                            this.FansConf = new Fans();
                        }
                        if (this.AnchorConf == null)
                        {
                            this.AnchorConf = new Anchor();
                        }
                        if (this.SuperConf == null)
                        {
                            this.SuperConf = new Super();
                        }
                        if (this.ManagerConf == null)
                        {
                            this.ManagerConf = new Manager();
                        }
                    }
                    
                    /// <summary>
                    /// Show flags for danmu from the Fans kind. All six auto-properties default to
                    /// false.
                    /// </summary>
                    internal class Fans
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }

                        /// <summary>
                        /// Starts as an empty string, so a freshly built block never returns null
                        /// from Format. The setter stores whatever it is given, including null.
                        /// </summary>
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }

                    }
                    /// <summary>
                    /// Same members and defaults as Fans, stored separately for the Anchor kind.
                    /// </summary>
                    internal class Anchor
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }

                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    /// <summary>
                    /// Same layout as Fans, kept for the Super kind.
                    /// </summary>
                    internal class Super
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }

                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    /// <summary>
                    /// Same layout as Fans, kept for the Manager kind.
                    /// </summary>
                    internal class Manager
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }

                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                }
                /// <summary>
                /// Gift settings split into free and paid gifts. The constructor creates both
                /// halves, which have different defaults for IsExist.
                /// </summary>
                internal class Gift
                {
                    public Free FreeConf { get; set; }
                    public Pay PayConf { get; set; }
                    internal Gift()
                    {
                        if (this.FreeConf == null)
                        {
                            this.FreeConf = new Free();
                        }
                        if(this.PayConf == null)
                        {
                            this.PayConf = new Pay();
                        }
                    }
                    /// <summary>
                    /// Free gifts use auto-properties only, so IsExist starts false, like every
                    /// other flag here.
                    /// </summary>
                    internal class Free
                    {
                        public bool IsExist { get; set; }
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsUserLevelShow { get; set; }
                        public bool IsUserRankShow { get; set; }
                        public bool IsUserRoomRankShow { get; set; }
                        public bool IsUserLordShow { get; set; }
                        public bool IsUserVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    /// <summary>
                    /// Paid gifts match Free member for member except that IsExist has an explicit
                    /// backing field.
                    /// </summary>
                    internal class Pay
                    {
                        /// <summary>
                        /// The backing field lets IsExist start as true. For example, new Gift()
                        /// gives FreeConf.IsExist == false and PayConf.IsExist == true.
                        /// </summary>
                        public bool IsExist { get => this._isExist; set => this._isExist = value; }
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsUserLevelShow { get; set; }
                        public bool IsUserRankShow { get; set; }
                        public bool IsUserRoomRankShow { get; set; }
                        public bool IsUserLordShow { get; set; }
                        public bool IsUserVIPShow { get; set; }
                        /// <summary>
                        /// Field initializers run before any constructor body, so the true value is
                        /// already in place when Gift's constructor returns the new Pay.
                        /// </summary>
                        private bool _isExist = true;
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                }
                /// <summary>
                /// Follow flags use IsRankShow and IsRoomRankShow, while the Danmu blocks use the
                /// single name IsRankRoomShow. Code mapping flags across blocks has to use each
                /// block's own member names.
                /// </summary>
                internal class Follow
                {
                    public bool IsExist { get; set; }
                    public bool IsIconShow { get; set; }
                    public bool IsRoleShow { get; set; }
                    public bool IsLevelShow { get; set; }
                    public bool IsRankShow { get; set; }
                    public bool IsRoomRankShow { get; set; }
                    public bool IsLordShow { get; set; }
                    public bool IsVIPShow { get; set; }
                    private string _format = "";
                    public string Format { get => this._format; set => this._format = value; }
                }
                /// <summary>
                /// Join settings with one overall IsExist flag, default false, and separate blocks
                /// for fans and super users.
                /// </summary>
                internal class Join
                {
                    public bool IsExist { get; set; }
                    public Fans FansConf { get; set; }
                    public Super SuperConf { get; set; }
                    /// <summary>
                    /// Creates both sub-blocks. The qualified names keep the nested Join types
                    /// distinct from the Danmu types of the same names.
                    /// </summary>
                    internal Join()
                    {
                        if (this.FansConf == null)
                        {
                            this.FansConf = new Join.Fans();
                        }
                        if(this.SuperConf == null)
                        {
                            this.SuperConf = new Join.Super();
                        }
                    }
                    /// <summary>
                    /// Adds IsVehicleShow and IsActionShow on top of the level, rank and VIP flags.
                    /// All nine flags default to false.
                    /// </summary>
                    internal class Fans
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsVehicleShow { get; set; }
                        public bool IsActionShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankShow { get; set; }
                        public bool IsRoomRankShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    /// <summary>
                    /// Same nine flags and empty Format as Join.Fans, kept for super users.
                    /// </summary>
                    internal class Super
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsVehicleShow { get; set; }
                        public bool IsActionShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankShow { get; set; }
                        public bool IsRoomRankShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                }
            }
            /// <summary>
            /// Settings for the OBS view, with the same shape as Desktop. Every nested type is
            /// redeclared here, so a change to Desktop's blocks does not reach OBS unless it is
            /// repeated.
            /// </summary>
            internal class OBS
            {
                public Danmu DanmuConf { get; set; }
                public Gift GiftConf { get; set; }
                public Follow FollowConf { get; set; }
                public Join JoinConf { get; set; }
                public SignInBlock SignInConf { get; set; }

                /// <summary>
                /// Fills the five child properties in the same order as Desktop's constructor,
                /// using OBS-qualified types where a name also exists elsewhere.
                /// </summary>
                internal OBS()
                {
                    if (this.DanmuConf == null)
                    {
                        this.DanmuConf = new OBS.Danmu();
                    }
                    if (this.GiftConf == null)
                    {
                        this.GiftConf = new OBS.Gift();
                    }
                    if (this.FollowConf == null)
                    {
                        this.FollowConf = new OBS.Follow();
                    }
                    if (this.JoinConf == null)
                    {
                        this.JoinConf = new OBS.Join();
                    }
                    if (this.SignInConf == null)
                    {
                        // Resolves to the shared DefaultConfigModel.SignInBlock, the same type
                        // that Desktop and FullScreen use.
                        this.SignInConf = new SignInBlock();
                    }
                }
                internal class RoomInfo
                {
                    public bool IsRoomFansShow { get; set; }
                    public bool IsRoomFollowShow { get; set; }
                    public bool IsRoomGiftShow { get; set; }
                }

                /// <summary>
                /// OBS copy of the per-sender danmu blocks. Its members match Desktop.Danmu but its
                /// types are separate.
                /// </summary>
                internal class Danmu
                {
                    public Fans FansConf { get; set; }
                    public Anchor AnchorConf { get; set; }
                    public Super SuperConf { get; set; }
                    public Manager ManagerConf { get; set; }

                    /// <summary>
                    /// Creates the four OBS sender blocks. The unqualified names resolve to the
                    /// types nested in this OBS.Danmu.
                    /// </summary>
                    internal Danmu()
                    {
                        if (this.FansConf == null)
                        {
                            this.FansConf = new Fans();
                        }
                        if (this.AnchorConf == null)
                        {
                            this.AnchorConf = new Anchor();
                        }
                        if (this.SuperConf == null)
                        {
                            this.SuperConf = new Super();
                        }
                        if (this.ManagerConf == null)
                        {
                            this.ManagerConf = new Manager();
                        }
                    }

                    /// <summary>
                    /// OBS Fans flags, all false by default, with Format starting as "".
                    /// </summary>
                    internal class Fans
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }

                    }
                    internal class Anchor
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    internal class Super
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    internal class Manager
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                }
                /// <summary>
                /// OBS gift settings, split into a free half and a paid half just as in Desktop.
                /// </summary>
                internal class Gift
                {
                    public Free FreeConf { get; set; }
                    public Pay PayConf { get; set; }
                    internal Gift()
                    {
                        if (this.FreeConf == null)
                        {
                            this.FreeConf = new Free();
                        }
                        if (this.PayConf == null)
                        {
                            this.PayConf = new Pay();
                        }
                    }
                    internal class Free
                    {
                        public bool IsExist { get; set; }
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsUserLevelShow { get; set; }
                        public bool IsUserRankShow { get; set; }
                        public bool IsUserRoomRankShow { get; set; }
                        public bool IsUserLordShow { get; set; }
                        public bool IsUserVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    /// <summary>
                    /// As in the Desktop copy, Pay.IsExist starts true through its backing field,
                    /// while Free.IsExist starts false.
                    /// </summary>
                    internal class Pay
                    {
                        public bool IsExist { get => this._isExist; set => this._isExist = value; }
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsUserLevelShow { get; set; }
                        public bool IsUserRankShow { get; set; }
                        public bool IsUserRoomRankShow { get; set; }
                        public bool IsUserLordShow { get; set; }
                        public bool IsUserVIPShow { get; set; }
                        /// <summary>
                        /// Initialized before the constructor body runs, so a new OBS.Gift reports
                        /// PayConf.IsExist == true.
                        /// </summary>
                        private bool _isExist = true;
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                }
                /// <summary>
                /// OBS follow settings. IsExist defaults to false, so follow notices start switched
                /// off here.
                /// </summary>
                internal class Follow
                {
                    public bool IsExist { get; set; }
                    public bool IsIconShow { get; set; }
                    public bool IsRoleShow { get; set; }
                    public bool IsLevelShow { get; set; }
                    public bool IsRankShow { get; set; }
                    public bool IsRoomRankShow { get; set; }
                    public bool IsLordShow { get; set; }
                    public bool IsVIPShow { get; set; }
                    private string _format = "";
                    public string Format { get => this._format; set => this._format = value; }
                }
                /// <summary>
                /// OBS join settings, with IsExist defaulting to false and sub-blocks for fans and
                /// super users.
                /// </summary>
                internal class Join
                {
                    public bool IsExist { get; set; }
                    public Fans FansConf { get; set; }
                    public Super SuperConf { get; set; }
                    /// <summary>
                    /// Uses qualified Join types so the nested join blocks are built, not the Danmu
                    /// ones with the same names.
                    /// </summary>
                    internal Join()
                    {
                        if (this.FansConf == null)
                        {
                            this.FansConf = new Join.Fans();
                        }
                        if (this.SuperConf == null)
                        {
                            this.SuperConf = new Join.Super();
                        }
                    }
                    /// <summary>
                    /// Nine join flags for fans, including vehicle and action, all false by
                    /// default.
                    /// </summary>
                    internal class Fans
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsVehicleShow { get; set; }
                        public bool IsActionShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankShow { get; set; }
                        public bool IsRoomRankShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    /// <summary>
                    /// Nine join flags for super users, each block holding its own Format.
                    /// </summary>
                    internal class Super
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsVehicleShow { get; set; }
                        public bool IsActionShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankShow { get; set; }
                        public bool IsRoomRankShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                }
            }
            /// <summary>
            /// Settings for the full-screen view, the third copy of the view layout. Its nested
            /// types are independent of Desktop and OBS.
            /// </summary>
            internal class FullScreen
            {
                public Danmu DanmuConf { get; set; }
                public Gift GiftConf { get; set; }
                public Follow FollowConf { get; set; }
                public Join JoinConf { get; set; }
                public SignInBlock SignInConf { get; set; }

                /// <summary>
                /// Builds the five children in the same order as the other view constructors, using
                /// FullScreen-qualified types.
                /// </summary>
                internal FullScreen()
                {
                    if (this.DanmuConf == null)
                    {
                        this.DanmuConf = new FullScreen.Danmu();
                    }
                    if (this.GiftConf == null)
                    {
                        this.GiftConf = new FullScreen.Gift();
                    }
                    if (this.FollowConf == null)
                    {
                        this.FollowConf = new FullScreen.Follow();
                    }
                    if (this.JoinConf == null)
                    {
                        this.JoinConf = new FullScreen.Join();
                    }
                    if (this.SignInConf == null)
                    {
                        // Shared SignInBlock again, so all three views expose identical sign-in
                        // members.
                        this.SignInConf = new SignInBlock();
                    }
                }
                internal class RoomInfo
                {
                    public bool IsRoomFansShow { get; set; }
                    public bool IsRoomFollowShow { get; set; }
                    public bool IsRoomGiftShow { get; set; }
                }

                /// <summary>
                /// Full-screen copy of the per-sender danmu blocks.
                /// </summary>
                internal class Danmu
                {
                    public Fans FansConf { get; set; }
                    public Anchor AnchorConf { get; set; }
                    public Super SuperConf { get; set; }
                    public Manager ManagerConf { get; set; }

                    /// <summary>
                    /// Creates the four sender blocks. After construction none of the four
                    /// properties is null.
                    /// </summary>
                    internal Danmu()
                    {
                        if (this.FansConf == null)
                        {
                            this.FansConf = new Fans();
                        }
                        if (this.AnchorConf == null)
                        {
                            this.AnchorConf = new Anchor();
                        }
                        if (this.SuperConf == null)
                        {
                            this.SuperConf = new Super();
                        }
                        if (this.ManagerConf == null)
                        {
                            this.ManagerConf = new Manager();
                        }
                    }

                    /// <summary>
                    /// Full-screen Fans flags with an empty initial Format.
                    /// </summary>
                    internal class Fans
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }

                    }
                    internal class Anchor
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    internal class Super
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    internal class Manager
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankRoomShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                }
                /// <summary>
                /// Full-screen gift settings, with a free half and a paid half.
                /// </summary>
                internal class Gift
                {
                    public Free FreeConf { get; set; }
                    public Pay PayConf { get; set; }
                    internal Gift()
                    {
                        if (this.FreeConf == null)
                        {
                            this.FreeConf = new Free();
                        }
                        if (this.PayConf == null)
                        {
                            this.PayConf = new Pay();
                        }
                    }
                    /// <summary>
                    /// Free gifts start with IsExist false, like the other auto-property flags.
                    /// </summary>
                    internal class Free
                    {
                        public bool IsExist { get; set; }
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsUserLevelShow { get; set; }
                        public bool IsUserRankShow { get; set; }
                        public bool IsUserRoomRankShow { get; set; }
                        public bool IsUserLordShow { get; set; }
                        public bool IsUserVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    /// <summary>
                    /// Paid gifts start with IsExist true through the backing field below.
                    /// </summary>
                    internal class Pay
                    {
                        public bool IsExist { get => this._isExist; set => this._isExist = value; }
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsUserLevelShow { get; set; }
                        public bool IsUserRankShow { get; set; }
                        public bool IsUserRoomRankShow { get; set; }
                        public bool IsUserLordShow { get; set; }
                        public bool IsUserVIPShow { get; set; }
                        /// <summary>
                        /// Runs before Gift's constructor stores the Pay instance, so the true
                        /// default is visible right away.
                        /// </summary>
                        private bool _isExist = true;
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                }
                /// <summary>
                /// Full-screen follow flags, all false by default, with Format starting as "".
                /// </summary>
                internal class Follow
                {
                    public bool IsExist { get; set; }
                    public bool IsIconShow { get; set; }
                    public bool IsRoleShow { get; set; }
                    public bool IsLevelShow { get; set; }
                    public bool IsRankShow { get; set; }
                    public bool IsRoomRankShow { get; set; }
                    public bool IsLordShow { get; set; }
                    public bool IsVIPShow { get; set; }
                    private string _format = "";
                    public string Format { get => this._format; set => this._format = value; }
                }
                /// <summary>
                /// Full-screen join settings. IsExist defaults to false.
                /// </summary>
                internal class Join
                {
                    public bool IsExist { get; set; }
                    public Fans FansConf { get; set; }
                    public Super SuperConf { get; set; }
                    /// <summary>
                    /// Qualified names keep the join sub-blocks apart from the Danmu types of the
                    /// same names.
                    /// </summary>
                    internal Join()
                    {
                        if (this.FansConf == null)
                        {
                            this.FansConf = new Join.Fans();
                        }
                        if (this.SuperConf == null)
                        {
                            this.SuperConf = new Join.Super();
                        }
                    }
                    /// <summary>
                    /// Join flags for fans in full-screen, nine booleans plus Format.
                    /// </summary>
                    internal class Fans
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsVehicleShow { get; set; }
                        public bool IsActionShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankShow { get; set; }
                        public bool IsRoomRankShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                    /// <summary>
                    /// Join flags for super users in full-screen, nine booleans plus Format.
                    /// </summary>
                    internal class Super
                    {
                        public bool IsIconShow { get; set; }
                        public bool IsRoleShow { get; set; }
                        public bool IsVehicleShow { get; set; }
                        public bool IsActionShow { get; set; }
                        public bool IsLevelShow { get; set; }
                        public bool IsRankShow { get; set; }
                        public bool IsRoomRankShow { get; set; }
                        public bool IsLordShow { get; set; }
                        public bool IsVIPShow { get; set; }
                        private string _format = "";
                        public string Format { get => this._format; set => this._format = value; }
                    }
                }
            }
            /// <summary>
            /// Flat block with no children and no constructor. Its three flags default to false and
            /// Format starts as "".
            /// </summary>
            internal class Read
            {
                public bool IsReadFreeShow { get; set; }
                public bool IsFollowExsit { get; set; }
                public bool IsJoinExsit { get; set; }
                private string _format = "";
                public string Format { get => this._format; set => this._format = value; }
            }
            /// <summary>
            /// Flat block with the same layout as Read except that its first flag is IsFreeGift.
            /// </summary>
            internal class Speak
            {
                public bool IsFreeGift { get; set; }
                public bool IsFollowExsit { get; set; }
                public bool IsJoinExsit { get; set; }
                private string _format = "";
                public string Format { get => this._format; set => this._format = value; }
            }
            /// <summary>
            /// The only block here that stores data in a public field instead of properties.
            /// </summary>
            internal class SignIn
            {
                /// <summary>
                /// Unlike the Format strings, FreeUnit has no initializer, so it is null on a new
                /// PlatformConf.
                /// </summary>
                public String FreeUnit;
            }

            /// <summary>
            /// Runs each child constructor in turn, and those build their own descendants. For
            /// example, the Desktop branch alone creates Danmu with 4 sender blocks, Gift with 2,
            /// Follow, Join with 2, and a SignInBlock.
            /// </summary>
            internal PlatformConf()
            {
                if (this.DesktopConf == null)
                {
                    this.DesktopConf = new Desktop();
                }
                if (this.OBSConf == null)
                {
                    this.OBSConf = new OBS();
                }
                if (this.FullScreenConf == null)
                {
                    this.FullScreenConf = new FullScreen();
                }
                if (this.ReadConf == null)
                {
                    this.ReadConf = new Read();
                }
                if (this.SpeakConf == null)
                {
                    this.SpeakConf = new Speak();
                }
                if (this.SignInConf == null)
                {
                    this.SignInConf = new SignIn();
                }
            }

            /// <summary>
            /// Passes this instance to SerializeJson with PlatformConf as the type argument and
            /// returns that call's string unchanged.
            /// </summary>
            public string Serialize()
            {
                return SerializeJson<PlatformConf>.ConvertJson(this);
            }

            public void Deserialize(string text)
            {
                
            }
        }

        /// <summary>
        /// Holds a set of platform name strings. The set object is created once and then changed
        /// only through its own methods.
        /// </summary>
        internal class PlatformList : IJsonSerialize
        {
            /// <summary>
            /// The private setter means only this class replaces the set, while callers add and
            /// remove ids through ISet. HashSet&lt;string&gt; uses the default ordinal,
            /// case-sensitive comparer, so adding "a" twice keeps one entry, but "a" and "A" stay
            /// as two.
            /// </summary>
            public ISet<string> Platforms { get;private set; }
            /// <summary>
            /// At construction Platforms is still null, so a new empty HashSet is always assigned.
            /// </summary>
            internal PlatformList()
            {
                if(this.Platforms == null)
                {
                    this.Platforms = new HashSet<string>();
                }
            }

            /// <summary>
            /// Hands this instance to SerializeJson with PlatformList as the type argument and
            /// returns the result as is.
            /// </summary>
            public string Serialize()
            {
                return SerializeJson<PlatformList>.ConvertJson(this);
            }

            public void Deserialize(string text)
            {
                
            }
        }

        /// <summary>
        /// Sign-in display settings shared by the three view classes. All eleven flags default to
        /// false and Format starts as "".
        /// </summary>
        internal class SignInBlock
        {
            public bool IsExist { get; set; }
            public bool IsIconShow { get; set; }
            public bool IsFansNameShow { get; set; }
            public bool IsSignInContentShow { get; set; }
            public bool IsRoleShow { get; set; }
            public bool IsFansLevelShow { get; set; }
            public bool IsFansRankShow { get; set; }
            /// <summary>
            /// The lower-case "room" and "lord" in these two names are part of the member names and
            /// must be matched exactly wherever they are referenced.
            /// </summary>
            public bool IsFansRankroomShow { get; set; }
            public bool IsFansRanklordShow { get; set; }
            public bool IsFansVIPShow { get; set; }
            public bool IsFansTimeShow { get; set; }
            private string _format = "";
            public string Format { get => this._format; set => this._format = value; }
        }

        /// <summary>
        /// PlatformConf does not override Equals or GetHashCode, so this set compares entries by
        /// reference. Two separate instances with the same PlatformId are both kept.
        /// </summary>
        public ISet<PlatformConf> PlatformConfs { get; private set; }
        /// <summary>
        /// Public entry point for building the model. PlatformConfs starts empty, so every lookup
        /// returns null until entries are added.
        /// </summary>
        public DefaultConfigModel()
        {
            if (this.PlatformConfs == null)
            {
                this.PlatformConfs = new HashSet<PlatformConf>();
            }
        }
        /// <summary>
        /// Scans every entry and returns the first whose PlatformId equals platformId. The returned
        /// object is the stored instance, so changes made to it show up in PlatformConfs.
        /// </summary>
        internal PlatformConf SelectPlatformConfByPlatformId(String platformId)
        {
            // HashSet enumeration order is unspecified. If two entries share an id, the one
            // returned depends on that order.
            foreach (DefaultConfigModel.PlatformConf confs in PlatformConfs)
            {
                // The null-or-empty test skips entries without an id before Equals is called on
                // them. With stored ids "a" and "b", searching "b" returns the second entry,
                // searching "B" returns null, and a null or empty platformId never matches.
                if (!String.IsNullOrEmpty(confs.PlatformId) && confs.PlatformId.Equals(platformId))
                {
                    return confs;
                }
            }
            // Returned when the set is empty or no entry matched, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Serializes the whole tree by passing this root to SerializeJson with DefaultConfigModel
        /// as the type argument.
        /// </summary>
        public string Serialize()
        {
            return SerializeJson<DefaultConfigModel>.ConvertJson(this);
        }

        public void Deserialize(string text)
        {

        }
        
    }
}

/*
 * Declares a sign-in danmu type derived from UserDanmu, with two subclasses that hold either a
 * chat message's text or a gift's details as public fields.
 */
namespace DanmuPro.OtherModule.SignIn {
    using Calabash.Platform.Model;

    public class SignInDanmu : UserDanmu {
    }
    public class SignInChatMessage : SignInDanmu {
        public string Text;
    }
    public class SignInGiftMessage : SignInDanmu {
        public string GiftId;
        public int Count;
        public int ActualCount;
        public int Combo;
        public bool IsFree;
        public string SendActionId;        
        public bool HitTotal;
        public string ToUserId;
        public string ToUserName;
    }
}

/*
 * A sign-in danmu for a gift: gift id, counts, combo, free flag, send action, a total flag and the
 * receiving user's id and name.
 */
namespace DanmuPro.OtherModule.SignIn
{
    public class SignInGiftMessage : SignInDanmu
    {
        public string GiftId;
        public int Count;
        public int ActualCount;
        public int Combo;
        public bool IsFree;
        public string SendActionId;
        public bool HitTotal;
        public string ToUserId;
        public string ToUserName;

        public SignInGiftMessage() : base()
        {
        }
    }
}

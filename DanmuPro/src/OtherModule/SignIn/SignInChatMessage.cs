/*
 * A sign-in danmu that also carries a chat message's text.
 */
namespace DanmuPro.OtherModule.SignIn
{
    public class SignInChatMessage : SignInDanmu
    {
        public string Text;

        public SignInChatMessage() : base()
        {
        }
    }
}

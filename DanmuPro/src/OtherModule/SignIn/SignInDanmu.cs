/*
 * User danmu for the sign-in module, adding no members of its own.
 */
using Calabash.Platform.Model;

namespace DanmuPro.OtherModule.SignIn
{
    public class SignInDanmu : UserDanmu
    {
        public SignInDanmu() : base()
        {
        }
    }
}

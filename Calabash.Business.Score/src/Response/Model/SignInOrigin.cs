/*
 * Reasons for a sign-in score change, with explicit values grouped by tens, such as gifts at 20–21
 * and edits at 40–44.
 */
namespace Calabash.Business.Score.Response.Model
{
    public enum SignInOrigin
    {
        Base = 0,
        Danmu = 10,
        FreeGift = 20,
        PayGift = 21,
        SeriesSignIn = 30,
        Other = 1,
        EditModify = 40,
        Delete = 41,
        Clear = 42,
        Add = 43,
        Import = 44
    }
}

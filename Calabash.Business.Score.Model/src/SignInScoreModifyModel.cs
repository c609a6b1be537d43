/*
 * Declares an empty public class with no members.
 */
namespace Calabash.Business.Score.Model
{
    public class SignInScoreModifyModel
    {
    }
}

/*
 * Declares an internal class with no members beyond an empty constructor.
 */
namespace Calabash.Business.Score.Model
{
    internal class ModifyDetail
    {
        public ModifyDetail()
        {
        }
    }
}

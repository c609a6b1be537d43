/*
 * Data-free lifetime-scope marker that inherits the base's class-only, non-inherited attribute
 * usage.
 */
namespace Calabash.Common
{
    internal class SessionAttribute : LifetimeScopeAttribute
    {
        public SessionAttribute()
        {
        }
    }
}

/*
 * Declares an empty internal IEvent implementation with no fields or members.
 */
namespace Calabash.Common
{
    internal class AppStarting : IEvent
    {
    }
}

/*
 * Defines an empty event type, with no data, implementing IEvent.
 */
namespace Calabash.Common
{
    public class AppStarup : IEvent
    {
        public AppStarup()
        {
        }
    }
}

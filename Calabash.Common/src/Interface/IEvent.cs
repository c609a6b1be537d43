namespace Calabash.Common
{
    /// <summary>
    /// Marker for everything the event bus publishes.
    /// </summary>
    public interface IEvent
    {
    }
}

namespace Calabash.Common
{
    /// <summary>
    /// Hands an event to every IEventHandler of its runtime type.
    /// </summary>
    public interface IEventBus
    {
        /// <summary>
        /// T is constrained to IEvent, so only event types can be published.
        /// </summary>
        void Publish<T>(T message) where T : IEvent;
    }
}

namespace Calabash.Common
{
    /// <summary>
    /// Implemented by registered classes; the event bus calls Handler for each published T.
    /// </summary>
    public interface IEventHandler<T>
    {
        /// <summary>
        /// T has no constraint here, unlike IEventBus.Publish, which requires IEvent.
        /// </summary>
        void Handler(T message);
    }
}

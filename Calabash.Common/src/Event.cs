/*
 * Wraps one reference-type message as an IEvent.
 */
namespace Calabash.Common
{
    public class Event<T> : IEvent where T : class
    {
        private readonly T message;

        public Event(T message)
        {
            this.message = message;
        }

        /// <summary>
        /// Returns the constructor's message as given; null stays null.
        /// </summary>
        public T Msessage => this.message;
    }
}

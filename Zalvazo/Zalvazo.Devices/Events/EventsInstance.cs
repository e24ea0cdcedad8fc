using Zalvazo.CustomArgs;
using Zalvazo.Interfaces;

namespace Zalvazo.ProfileEvents
{
    /// <summary>
    /// The events the whole program shares.
    /// </summary>
    public class EventsInstance
    {
        public static EventsInstance Events { get; } = new EventsInstance();

        /// <summary>
        /// Raised when the user picks another language.
        /// </summary>
        public ProfileEvent<NoArgs> LanguageChanged { get; } = new ProfileEvent<NoArgs>();
    }

    public class ProfileEvent<T>
    {
        private Handler<T> m_handlers;

        public void Register(Handler<T> handler)
        {
            m_handlers += handler;
        }

        public void Unregister(Handler<T> handler)
        {
            m_handlers -= handler;
        }

        /// <summary>
        /// Calls each registered handler.
        /// </summary>
        public void Raise(T args)
        {
            m_handlers?.Invoke(args);
        }
    }
}

namespace Zalvazo.Interfaces
{
    public delegate void Handler<T>(T args);
}

namespace Zalvazo.CustomArgs
{
    /// <summary>
    /// The argument of an event that carries nothing.
    /// </summary>
    public class NoArgs
    {
    }
}

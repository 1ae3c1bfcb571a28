// Stand-in for Soomla Profile's ProfileEvents: the sign-in events the game listens to.
using System;

namespace Soomla.Profile
{
    public static class ProfileEvents
    {
        public static event Action OnSoomlaProfileInitialized;
        public static event Action<Provider, string> OnLoginStarted;
        /// <summary>
        /// These two events are never raised here; Soomla Profile raises them when a sign-in fails
        /// or is cancelled.
        /// </summary>
        public static event Action<Provider, string, string> OnLoginFailed;
        public static event Action<Provider, string> OnLoginCancelled;
        public static event Action<UserProfile, string> OnLoginFinished;

        internal static void RaiseSoomlaProfileInitialized()
        {
            if (OnSoomlaProfileInitialized != null) OnSoomlaProfileInitialized();
        }

        internal static void RaiseLoginStarted(Provider provider, string payload)
        {
            if (OnLoginStarted != null) OnLoginStarted(provider, payload);
        }

        internal static void RaiseLoginFinished(UserProfile profile, string payload)
        {
            if (OnLoginFinished != null) OnLoginFinished(profile, payload);
        }
    }
}

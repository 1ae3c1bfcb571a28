// Stand-in for Soomla Profile's SoomlaProfile (social sign-in): sign-in answers a local account on this machine.
namespace Soomla.Profile
{
    public static class SoomlaProfile
    {
        /// <summary>The profile id of the local account that every sign-in answers with.</summary>
        private const string LocalProfileId = "local-player";

        public static void Initialize()
        {
            ProfileEvents.RaiseSoomlaProfileInitialized();
        }

        /// <summary>Reports the login as started and then finished with the local account.</summary>
        public static void Login(Provider provider)
        {
            ProfileEvents.RaiseLoginStarted(provider, string.Empty);
            ProfileEvents.RaiseLoginFinished(new UserProfile(provider, LocalProfileId), string.Empty);
        }
    }
}

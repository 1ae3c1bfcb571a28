// Stand-in for Soomla Profile's UserProfile: the signed-in account.
namespace Soomla.Profile
{
    public class UserProfile
    {
        public Provider Provider { get; private set; }
        public string ProfileId { get; private set; }

        public UserProfile(Provider provider, string profileId)
        {
            Provider = provider;
            ProfileId = profileId;
        }
    }
}

// Stand-in for Soomla Profile's Provider: the sign-in services.
namespace Soomla.Profile
{
    public enum Provider
    {
        GOOGLE,
    }
}

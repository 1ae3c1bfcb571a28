// Stand-in for the Igaworks ads/analytics SDK's IgaworksLink: nothing is sent anywhere.
public static class IgaworksLink
{
    public static void Init() { }
}

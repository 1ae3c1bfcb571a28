// Stand-in for the UniWebView plug-in's screen orientation enum.
public enum UniWebViewOrientation
{
    Portrait,
    LandScape,
}

/// <summary>
/// Pages of WebView.Show, named as the world panel uses them.
/// </summary>
public static class WebViewType
{
    public const int NOTICE = WebView.NOTICE;
    public const int FAQ = WebView.CS;
}

// Stand-in for the UniWebView plug-in's web view component: no web page can be shown here, so every load reports failure on the next frame.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public event LoadCompleteDelegate OnLoadComplete;
    /// <summary>
    /// Handlers of (UniWebView, UniWebViewMessage). The message struct is the game's own copy of the
    /// plug-in's UniWebViewMessage, which this assembly cannot name, so the handlers are kept as
    /// plain delegates; no page ever sends a message here.
    /// </summary>
    public UniWebViewHandlers OnReceivedMessage = new UniWebViewHandlers();
    public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    private string pendingUrl;

    /// <summary>The page is not fetched; OnLoadComplete reports the failure on the next frame.</summary>
    public void Load(string url)
    {
        pendingUrl = url;
    }

    void Update()
    {
        if (pendingUrl == null) return;
        string url = pendingUrl;
        pendingUrl = null;
        if (OnLoadComplete != null) OnLoadComplete(this, false, "No web view on this machine: " + url);
    }

    /// <summary>Nothing is drawn here, so showing and hiding the view change nothing.</summary>
    public void Show() { }

    public void Hide() { }

    public void ShowToolBar(bool animate) { }
}

/// <summary>A list of handlers joined with += and left with -=, as an event.</summary>
public sealed class UniWebViewHandlers
{
    private readonly System.Collections.Generic.List<System.Delegate> handlers = new System.Collections.Generic.List<System.Delegate>();

    public static UniWebViewHandlers operator +(UniWebViewHandlers h, System.Delegate d) { h.handlers.Add(d); return h; }
    public static UniWebViewHandlers operator -(UniWebViewHandlers h, System.Delegate d) { h.handlers.Remove(d); return h; }
}

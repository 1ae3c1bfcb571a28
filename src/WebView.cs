/*
 * Opens in-app web pages chosen by an integer page code, creating one UniWebView component on
 * demand and reusing it for later loads. Show raises the shared loading spinner and Load starts
 * the request, then OnLoadComplete shows the view or records the error and drops the spinner.
 * Close, which also runs on pause and destroy, hides and destroys the component, releases the
 * spinner if a load is still pending and unhooks the four handlers. A close message from the page
 * tears the view down in the same way.
 */
using UnityEngine;

public class WebView : MonoBehaviour {
    /// <summary>
    /// The page codes are plain ints, and the nested classes below alias these same values, so
    /// changing one here changes them there too.
    /// </summary>
    public const int NOTICE = 0;
    public const int FACEBOOK = 1;
    public const int CS = 2;
    public const int TWITTER = 3;
    public const int JAPAN_EULA = 4;
    public const int JAPAN_SUPPORT = 5;

    /// <summary>
    /// The agreement page shown before login.
    /// </summary>
    public const int EulaUrl = JAPAN_EULA;

    /// <summary>
    /// Pages by the names the main panel uses.
    /// </summary>
    public static class WebViewKind
    {
        public const int Notice = NOTICE;
        public const int Facebook = FACEBOOK;
    }

    /// <summary>
    /// Pages by the names the etc panel uses; HELP is the support page.
    /// </summary>
    public static class PageUrlType
    {
        public const int NOTICE = WebView.NOTICE;
        public const int HELP = CS;
        public const int FACEBOOK = WebView.FACEBOOK;
    }

    private static WebView instance;
    private UniWebView _webView;
    /// <summary>
    /// Set by Show so the inset callback can give the EULA page its own margins; -1 means no page
    /// has been shown yet.
    /// </summary>
    private int viewType = -1;
    private string _errorMessage = string.Empty;
    private bool _loading;

    public static WebView Instance
		{
			get
			{
				return instance;
			}
		}

        private void Awake()
		{
			instance = this;
		}

		private void OnDestroy()
        {
            Close();
        }

        public void Show(int web)
        {
            LoadingSpinner.Instance.Show();

            viewType = web;
            switch (web)
            {
                case NOTICE:
                    Load(string.Format("http://notice.example/{0}/notice.html", LanguageData.PostFix()));
                    break;
                case FACEBOOK:
			        // The page depends on the area code, with JP choosing one address and every
			        // other area the other.
			        if (GlobalVariables.areaCode == AreaCode.JP)
			        {
					    Load("http://m.facebook.com/megamistrike/");
			        }
			        else
			        {
					    Load("http://m.facebook.com/1943AirStrike/");
			        }
                    break;
                case CS:
                    // Each query value is percent-escaped separately, and the key is the channel
                    // name, app name and login key joined without separators.
                    Load(string.Format("https://support.example?key={0}&nick={1}&os={2}&model={3}", EscapeQueryValue(Protocol.GetChannelName() + Protocol.GetAppName() + Protocol.LoginKey), EscapeQueryValue(Protocol.NickName), EscapeQueryValue(SystemInfo.operatingSystem), EscapeQueryValue(SystemInfo.deviceModel)));
                    break;
                case TWITTER:
                    Load("http://support.example/MS/Twitter/twitter_jp.htm");
                    // The toolbar call needs _webView, which the preceding Load has just created
                    // if it did not already exist.
                    _webView.ShowToolBar(true);
                    break;
                case JAPAN_EULA:
                    Load("http://m.publisher.example/ms/agreement");
                    break;
                case JAPAN_SUPPORT:
                    Load("http://m.publisher.example/ms/Support");
                    break;
            }
        }

        public void Hide()
        {
            Close();
        }

        private static string EscapeQueryValue(string value)
        {
            // Null becomes an empty string, so a missing nickname produces nick= with no value
            // rather than an exception.
            return value == null ? string.Empty : System.Uri.EscapeDataString(value);
        }

        public void Load(string path)
        {
            // The component and its four handlers are set up only once, and later loads reuse it
            // until Close or a close message clears _webView.
            if (_webView == null)
            {
                _webView = gameObject.AddComponent<UniWebView>();
                _webView.OnReceivedMessage += OnReceivedMessage;
                _webView.OnLoadComplete += OnLoadComplete;
                _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
                _webView.OnWebViewShouldClose += OnWebViewShouldClose;
            }
            _webView.Load(path);
            // _loading marks the spinner as owned by this pending load until OnLoadComplete or
            // Close releases it.
            _loading = true;
            _errorMessage = null;
        }

        private void Close()
        {
            if (_webView != null)
            {
                _webView.Hide();
                UnityEngine.Object.Destroy(_webView);
                // Only a load still in flight owns the shared spinner, since its OnLoadComplete will not run.
                if (_loading && LoadingSpinner.Instance != null)
                {
                    _loading = false;
                    LoadingSpinner.Instance.Hide();
                }
                _webView.OnReceivedMessage -= OnReceivedMessage;
                _webView.OnLoadComplete -= OnLoadComplete;
                _webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
                _webView.OnWebViewShouldClose -= OnWebViewShouldClose;
                _webView = null;
            }
        }

        private void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
            // The view stays hidden until a load succeeds, so a failed page is never displayed,
            // and the spinner is dropped in both cases.
            if (success) {
                webView.Show();
            } else {
                DebugEx.Log("Something wrong in webview loading: " + errorMessage);
                _errorMessage = errorMessage;
            }

            _loading = false;
            LoadingSpinner.Instance.Hide();
        }

        private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
            DebugEx.Log(message.rawMessage);

            // A page can ask to be closed by sending a message whose path is close.
            if (string.Equals(message.path, "close")) {
                webView.Hide();
                UnityEngine.Object.Destroy(webView);
                webView.OnReceivedMessage -= OnReceivedMessage;
                webView.OnLoadComplete -= OnLoadComplete;
                webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
                webView.OnWebViewShouldClose -= OnWebViewShouldClose;
                _webView = null;
            }
        }

        private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) {
            if (orientation == UniWebViewOrientation.Portrait) {
                if (viewType == JAPAN_EULA)
                {
                    // Only the EULA page in portrait gets insets: 10 on three sides and a tenth of
                    // the screen height as the third value, for example 192 on a screen 1920
                    // pixels high.
                    return new UniWebViewEdgeInsets(10, 10, Screen.height / 10, 10);
                }
                else
                {
                    return new UniWebViewEdgeInsets(0, 0, 0, 0);
                }
            } else {
                return new UniWebViewEdgeInsets(0, 0, 0, 0);
            }
        }

        private bool OnWebViewShouldClose(UniWebView webView) {
            // The view is always allowed to close itself.
            return true;
        }
        /// <summary>
        /// Pausing the app tears the view down, so it is not kept across the pause.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            Close();
        }
}

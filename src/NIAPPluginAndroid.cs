using UnityEngine;
using Cmd = NIAPParam.NIAPCommand;

#if UNITY_ANDROID

public class NIAPPluginAndroid : NIAPPlugin {
	public AndroidJavaObject currentActivity;

	public NIAPPluginAndroid() {
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
	}
	public override void invoke(NIAPParam param) {
		DebugEx.Log ("callNIAPNativeExtension: "+param.toString ());
		currentActivity.Call ("callNIAPNativeExtension", param.toString ());
	}
	public override void showMessage(string message) {
		currentActivity.Call ("showMessage", message);
	}

    public override void loginProc()
    {
        currentActivity.Call("loginProc", string.Empty);
    }

    public override void getHashId(string accessToken)
    {
        currentActivity.Call("getHashId", accessToken);
    }
}
#endif

/*
 * Abstract ScriptableObject contract whose subclasses forward commands, messages, login and
 * hash-id requests to the platform.
 */
using UnityEngine;
using Cmd = NIAPParam.NIAPCommand;

public abstract class NIAPPlugin : ScriptableObject{
	public abstract void invoke(NIAPParam param);
	public abstract void showMessage (string message);
	public abstract void loginProc();
	public abstract void getHashId(string accessToken);
}

/*
 * Shows a card's plane model in a UI viewport and starts its bullet launcher with the card's
 * max-level data as a preview. Awake binds the viewport to the camera tagged UICamera. Init loads
 * the model synchronously and reparents it, or returns to the previous panel if no model object
 * results.
 */
using UnityEngine;


public class EvolvePlaneView : MonoBehaviour
{
	public Transform PlaneModelParent;
	public PlayerBulletLauncher BulletLauncher;
	public UIViewport ViewPort;

	void Awake()
	{
		GameObject uiCamObj = GameObject.FindGameObjectWithTag("UICamera");
		Camera cam = uiCamObj.GetComponent<Camera>();
		ViewPort.sourceCamera = cam;
	}


	public void Init(PlayingCardInfozData cardData) {
		Object resource = ResourceManager.Instance.LoadPlayerModelDirect(cardData.nPlaneIdx);
		GameObject modelObj = Instantiate(resource) as GameObject;
		if(modelObj == null)
		{
			// 모델의 exception 처리.
			MainMenuPanelManager.Instance.ChangePrevPanel();
			return;
		}
		modelObj.transform.parent = PlaneModelParent;
		modelObj.transform.localPosition = Vector3.zero;
		modelObj.transform.localRotation = Quaternion.Euler(-90.0f, 0.0f, 0.0f);
		modelObj.layer = PlaneModelParent.gameObject.layer;
		// Copies the parent's layer to every descendant, including inactive ones, so the same
		// camera renders the whole model.
		foreach (Transform t in modelObj.GetComponentsInChildren<Transform>(true))
			t.gameObject.layer = modelObj.layer;

		// 불렛 발사 object 만들고 마저 세팅
		PlayerPlaneData playerPlaneData = new PlayerPlaneData(cardData, cardData.nMaxLevel, 1, null, null);
		BulletLauncher.SetBulletType(playerPlaneData);
		BulletLauncher.Play();
	}

	public void Clear()
	{

	}
	
}

/*
 * Loads a plane model for display in the UI, attaches propeller, engine-smoke and gun effect
 * prefabs to it, and slides it in or out. Show first clears any current model and then loads
 * asynchronously. It captures loadSeq, and Hide bumps it, so a model arriving for an earlier Show
 * or after a Hide is dropped. The model and its attachments are placed on the PlaneModel layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardInfoPlaneModelSimpleUI : MonoBehaviour
{
	public Transform modelParent;
	
	GameObject modelObj = null;

	int loadSeq = 0;
	
	public void Show(int idx)
	{
		Hide();
		int seq = loadSeq;
		ResourceManager.Instance.LoadPlayerModel(idx,
			delegate(Object model)
			{
				// Drops the result if Hide or another Show has run since this load began.
				if (seq != loadSeq)
					return;
				GameObject obj = Instantiate(model) as GameObject;
				obj.transform.parent = modelParent;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
				obj.layer = LayerMask.NameToLayer("PlaneModel");
				// Besides the root, only objects holding a MeshRenderer are moved to the layer.
				MeshRenderer[] meshRenders = obj.GetComponentsInChildren<MeshRenderer>();
				for (int i = 0; i < meshRenders.Length; ++i)
					meshRenders[i].gameObject.layer = obj.layer;

				modelObj = obj;
				
				List<Transform> prop = new List<Transform>();
				List<Transform> plane_smoke = new List<Transform>();
				List<Transform> bullet = new List<Transform>();
				
				// Only direct children are scanned. Names containing both PROP and ready get a
				// propeller, eff_ignition gets smoke, and SubGun01 or SubGun02 gets a bullet
				// effect; each child joins at most one group.
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					Transform tr = obj.transform.GetChild(i);
					if (tr.name.Contains("PROP") && tr.name.Contains("ready"))
					{
						prop.Add(tr);
					}
					else if (tr.name.Contains("eff_ignition"))
					{
						plane_smoke.Add(tr);
					}
					else if (tr.name.Contains("SubGun01") || tr.name.Contains("SubGun02"))
					{
						bullet.Add(tr);
					}
					
				}

                // A single propeller is scaled 1.5, and a model with several uses 0.9 for each.
                float propScale = 1.5f;
                if (prop.Count > 1) {
                    propScale = 0.9f;
                }
				for (int i = 0; i < prop.Count; i++)
				{
					// An intermediate "Prop" object rotated 90° on X carries the scale, and the
					// propeller instance sits under it.
					GameObject go = new GameObject();
					go.name = "Prop";
					go.transform.parent = prop[i];
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
					go.transform.localScale = new Vector3(propScale, propScale, propScale);
					Transform propObj = GlobalVariables.Instance.Prop();
					Transform inst = Instantiate(propObj) as Transform;
					inst.parent = go.transform;
					inst.localPosition = Vector3.zero;
					inst.gameObject.layer = LayerMask.NameToLayer("PlaneModel");
					inst.animation.clip.frameRate = 60.0f;
				}

				for (int i = 0; i < plane_smoke.Count; i++)
				{
					Transform smokeObj = GlobalVariables.Instance.PlaneSmoke();
					Transform inst = Instantiate(smokeObj) as Transform;
					inst.parent = plane_smoke[i].transform;
					inst.localPosition = Vector3.zero;
					inst.gameObject.layer = LayerMask.NameToLayer("PlaneModel");
				}
				
				for (int i = 0; i < bullet.Count; i++)
				{
					Transform bulletObj = GlobalVariables.Instance.PlaneBullet();
					Transform inst = Instantiate(bulletObj) as Transform;
					// The gun mount itself is re-rotated and unscaled, and the effect under it is
					// scaled to 0.7.
					bullet[i].localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
					bullet[i].localScale = Vector3.one;
					inst.parent = bullet[i];
					inst.localPosition = Vector3.zero;
					inst.localRotation = Quaternion.identity;
					inst.gameObject.layer = LayerMask.NameToLayer("PlaneModel");
					inst.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				}
			},
			delegate() {});
	}
	
	public void Hide()
	{
		// Hide can run before the load finishes; a model that arrives later for an older Show is
		// discarded, and a second Show replaces the previous one.
		loadSeq++;
		if(modelObj != null)
		{
			Destroy(modelObj);
		}
		
		modelObj = null;
	}

	private static ResourceManager.voidDelNoArg adl;
	
	/// <summary>
	/// Slides the model parent from x -0.3 to -0.03 over 0.15 s; HideAnim tweens it back to -0.3.
	/// </summary>
	public IEnumerator ShowAnim()
	{
		
		modelParent.localPosition = new Vector3(-0.3f, 0.0f, 0.0f);
		TweenPosition.Begin(modelParent.gameObject, 0.15f, new Vector3(-0.03f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.15f);
	}
	
	public IEnumerator HideAnim()
	{
		TweenPosition.Begin(modelParent.gameObject, 0.15f, new Vector3(-0.3f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.15f);
	}
}

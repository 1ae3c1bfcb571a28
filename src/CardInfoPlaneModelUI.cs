/*
 * Displays a spinning 3D card model inside this object, loaded asynchronously through
 * ResourceManager. Show and Hide both bump a request counter. A load callback that finishes after
 * a newer Show or a Hide discards its result, so only the latest request ends up in modelObj.
 * Update spins whatever model is current.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardInfoPlaneModelUI : MonoBehaviour
{
    private GameObject modelObj;
    private int showRequest;

    public ElementaGameObjectSet ElementalEffects;

    /// <summary>
    /// Loading is asynchronous; only the model of the latest Show is kept, in modelObj.
    /// </summary>
    public void Show(int idx, Elemental elemental)
    {
        // Captured by the callback and compared when it completes; a model arriving for an older
        // request is dropped.
        int request = ++showRequest;
        // The second callback is empty, so a failed load leaves any current model in place.
        ResourceManager.Instance.LoadPlayerModel(idx, (model) =>
            {
                if (request != showRequest)
                    return;
                if (modelObj != null)
                    Destroy(modelObj);
                GameObject child = Instantiate(model) as GameObject;
                child.transform.parent = transform;

                child.transform.localPosition = new Vector3(0.0f, 0.78f, 0.0f);
                child.transform.localScale = new Vector3(5.0f, 5.0f, 5.0f);
                child.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
                // The true argument also reaches inactive descendants, so the whole model renders
                // on the PlaneModel layer.
                foreach (Transform t in child.GetComponentsInChildren<Transform>(true))
                    t.gameObject.layer = LayerMask.NameToLayer("PlaneModel");
                modelObj = child;
                {
                    // Enables only this element's effect; the other effect objects are switched
                    // off in Hide.
                    ElementalEffects.Get(elemental).SetActive(true);
                    List<Transform> props = new List<Transform>();
                    for (int i = 0; i < child.transform.childCount; i++)
                    {
                        Transform child2 = child.transform.GetChild(i);
                        if (child2.name.Contains("PROP"))
                        {
                            props.Add(child2);
                        }
                    }
                    // Each direct child whose name contains PROP gets a prop instance. The prop is
                    // scaled 1.5 when there is one such child and 0.9 when there are two or more.
                    float scale = 1.5f;
                    if (props.Count > 1)
                    {
                        scale = 0.9f;
                    }
                    for (int i = 0; i < props.Count; i++)
                    {
                        GameObject obj = new GameObject();
                        obj.name = "Prop";
                        obj.transform.parent = props[i];
                        obj.transform.localPosition = Vector3.zero;
                        obj.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0.0f, 0.0f));
                        obj.transform.localScale = new Vector3(scale, scale, scale);
                        Transform prop = GlobalVariables.Instance.Prop();
                        Transform propChild = Instantiate(prop) as Transform;
                        propChild.parent = obj.transform;
                        propChild.localPosition = Vector3.zero;
                        propChild.gameObject.layer = LayerMask.NameToLayer("PlaneModel");
                    }
                }
            },
            () =>
            {
            });
    }

    public void Hide()
    {
        // Bumping the counter makes any load still in flight discard its model.
        showRequest++;
        if (modelObj != null)
            Destroy(modelObj);
        modelObj = null;
        ElementalEffects.Red.SetActive(false);
        ElementalEffects.Blue.SetActive(false);
        ElementalEffects.Green.SetActive(false);
        ElementalEffects.Purple.SetActive(false);
        ElementalEffects.Yellow.SetActive(false);
        ElementalEffects.None.SetActive(false);
    }

    public void Update()
    {
        if (modelObj != null)
        {
            // Spins 40 degrees per second around the model's local Z axis; scaling by
            // Time.deltaTime keeps the speed independent of frame rate.
            modelObj.transform.Rotate(new Vector3(0.0f, 0.0f, Time.deltaTime * 40.0f));
        }
    }
}

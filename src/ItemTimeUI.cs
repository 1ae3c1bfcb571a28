/*
 * Keeps a vertical column of active-item indicators, each with a foreground sprite whose fill
 * shows the item's remaining share. A Key's integer value indexes the parallel Objs and
 * Foregrounds arrays. UpdateItem shows or hides one entry and re-lays out the column when
 * membership changes. Start marks, at full fill, each pre-game item listed in GlobalVariables that
 * has a matching Key.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTimeUI : MonoBehaviour {

    #region Enum
    /// <summary>
    /// Each value's position is the index into Objs and Foregrounds, so its order must match the
    /// arrays assigned in the inspector.
    /// </summary>
    public enum Key { 
        Magnet,
        Shield,
        Rocket,
        Laser,
        Wingman,
        Missile,
        InstantShield,
        SuperMagnet,
        LuckyCharm,
        SuperPowerUp,
        PowerUp,
        SecondaryPowerUp,
        ReduceCooltime,
    }
    #endregion

    #region Public Field
    public GameObject[] Objs;

    public UISprite[] Foregrounds;
    #endregion

    #region Private Field
    /// <summary>
    /// Display order of the shown indicators: new ones are appended at the bottom, and removing one
    /// closes the gap.
    /// </summary>
    private List<GameObject> objStack = new List<GameObject>();

    private Vector3 basePosition = new Vector3(-45f,-235f,0f);

    /// <summary>
    /// Slot i sits at basePosition + deltaPosition * i, e.g. the third entry (i = 2) is at (-45,
    /// -339, 0).
    /// </summary>
    private Vector3 deltaPosition = new Vector3(0f,-52f,0f);
    #endregion

    #region Method
    /// <summary>
    /// Only the seven cases below are mapped; other item ids in the list are ignored. Each matched
    /// item starts at ratio 1, a full bar.
    /// </summary>
    public void Start() {
        for (int i = 0; i < GlobalVariables.Instance.IngameItems.Count; i++)
        {
            switch (GlobalVariables.Instance.IngameItems[i])
            {
                case (int)IngameItem.InstantShield:
                    UpdateItem(Key.InstantShield, 1f);
                    break;
                case (int)IngameItem.LuckyCharm:
                    UpdateItem(Key.LuckyCharm, 1f);

                    break;
                case (int)IngameItem.SuperPowerUp:
                    UpdateItem(Key.SuperPowerUp, 1f);
                    break;
                case (int)IngameItem.SuperMagnet:
                    UpdateItem(Key.SuperMagnet, 1f);
                    break;
                case (int)IngameItem.PowerUp:
                    UpdateItem(Key.PowerUp, 1f);
                    break;
                case (int)IngameItem.SecondaryPowerUp:
                    UpdateItem(Key.SecondaryPowerUp, 1f);
                    break;
                case (int)IngameItem.ReduceCooltime:
                    UpdateItem(Key.ReduceCooltime, 1f);
                    break;
            }
        }
    }

    /// <summary>
    /// A positive ratio sets the fill clamped to 0..1 (1.5 shows full) and adds the object if
    /// absent. A zero or negative ratio removes and hides it. Repeated calls do not duplicate
    /// entries, and positions are recomputed only when the stack changes.
    /// </summary>
    public void UpdateItem(Key key, float ratio) {
        int idx = (int)key;

		GameObject obj = Objs[idx];
        if (ratio > 0f) {
            UISprite sprite = Foregrounds[idx];
            sprite.fillAmount = Mathf.Clamp01(ratio);

            if (!objStack.Contains(obj)) {
                objStack.Add(obj);
                ResetPositions();
            }
            if (!obj.activeSelf) {
                obj.SetActive(true);
            }
        } else {
            if (objStack.Contains(obj)) {
                objStack.Remove(obj);
                ResetPositions();
            }
            if (obj.activeSelf) {
                obj.SetActive(false);
            }
        }
    }

    private void ResetPositions() {
        for (int i = 0; i < objStack.Count; i++) {
			objStack[i].transform.localPosition = basePosition + deltaPosition * i;
        }
    }

    #endregion
}

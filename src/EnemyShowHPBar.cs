/*
 * Holds a HUD anchor and a UnitHUD field for subclasses.
 */
using UnityEngine;

public class EnemyShowHPBar : MonoBehaviour {
    
    public Transform HUD;
    
    protected UnitHUD unitHud;
}

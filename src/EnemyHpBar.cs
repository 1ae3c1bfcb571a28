/*
 * Styles an enemy health bar: SetElemental picks the element badge sprite, and SetWidth resizes
 * the badge, background and fill together so they stay aligned.
 */
using UnityEngine;

public class EnemyHpBar : MonoBehaviour {

    private static readonly string RedSpriteName  = "enomy_health_red";
    private static readonly string BlueSpriteName = "enomy_health_blue";
    private static readonly string GreenSpriteName  = "enomy_health_green";
    private static readonly string PurpleSpriteName = "enomy_health_puppy";
    private static readonly string YellowSpriteName = "enomy_health_yellow";
    private static readonly string NoneSpriteName = "enomy_health_none";

    public UISprite elementalSprite;
    public UISprite Background;
    public UISprite Foreground;

    /// <summary>
    /// Each listed element maps to its own sprite; an unrecognized value only logs an error and
    /// keeps whatever sprite was set before.
    /// </summary>
    public void SetElemental( Elemental elemental ) {
        if ( elemental == Elemental.None ) {
            this.elementalSprite.spriteName = EnemyHpBar.NoneSpriteName;
        }
        else if ( elemental == Elemental.Red ) {
            this.elementalSprite.spriteName = EnemyHpBar.RedSpriteName;
        }
        else if ( elemental == Elemental.Blue ) {
            this.elementalSprite.spriteName = EnemyHpBar.BlueSpriteName;
        }
        else if ( elemental == Elemental.Green ) {
            this.elementalSprite.spriteName = EnemyHpBar.GreenSpriteName;
        }
        else if ( elemental == Elemental.Yellow ) {
            this.elementalSprite.spriteName = EnemyHpBar.YellowSpriteName;
        }
        else if ( elemental == Elemental.Purple ) {
            this.elementalSprite.spriteName = EnemyHpBar.PurpleSpriteName;
        }
        else {
            DebugEx.LogError( "unknown elemental" );
        }
    }

    /// <summary>
    /// Widths below 50 are clamped, so the badge is never narrower than 50 and the bars never
    /// narrower than 20; for example 200 gives a badge of 200 and bars of 170, while 30 gives 50
    /// and 20.
    /// </summary>
    public void SetWidth( int width ) {
        width = Mathf.Max(0, width - 50);
        this.elementalSprite.width = width + 50;
        this.Background.width = width + 20;
        this.Foreground.width = width + 20;
    }
}

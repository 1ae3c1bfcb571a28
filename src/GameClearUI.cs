/*
 * Plays the victory screen as one of three coroutines, which a caller can yield on to wait for the
 * end: a plain victory effect, a rank breakdown ending in a grade badge, and a challenge score
 * tally. Start fills the fixed captions with localized text, while the coroutines set values and
 * visibility as they run. Each step waits for its animation by checking isPlaying once per frame,
 * then holds for a set pause.
 */
using UnityEngine;
using System.Collections;

public class GameClearUI : MonoBehaviour {
    public GameObject VictoryEffect;
    public GameObject VictoryEffectIdle;

    public GameObject GradeObj;
    private static readonly string Grade0SpriteName = "LAreward_tb";
    private static readonly string Grade1SpriteName = "LAreward_ta";
    private static readonly string Grade2SpriteName = "LAreward_ts";
    private static readonly string Grade3SpriteName = "LAreward_tss";
    public UISprite GradeSprite;
    public GameObject DetailObj;

    public UILabel KillAllLabel;
    public UILabel NoChangeLabel;
    public UILabel BossTimeLabel;
    public GameObject KillAllCheck;
    public GameObject NoChangeCheck;
    public GameObject BossTimeCheck;
    public GameObject KillAllX;
    public GameObject NoChangeX;
    public GameObject BossTimeX;
    public GameObject ChallengeDetailObj;
    public UILabel KillScoreLabel;
    public UILabel LiveScoreLabel;
    public UILabel StarScoreLabel;
    public UILabel TotalScoreLabel;
    public UILabel KillScoreValueLabel;
    public UILabel LiveScoreValueLabel;
    public UILabel StarScoreValueLabel;
    public UILabel TotalScoreValueLabel;

    /// <summary>
    /// Maps the grade onto four badges: zero or below gives the lowest, 1 and 2 their own, and 3 or
    /// more the highest, so grade 5 shows the same badge as 3.
    /// </summary>
    static string GetGradeSpriteName( int grade ) {
        if ( grade <= 0 ) {
            return GameClearUI.Grade0SpriteName;
        }
        else if ( grade == 1 ) {
            return GameClearUI.Grade1SpriteName;
        }
        else if ( grade == 2 ) {
            return GameClearUI.Grade2SpriteName;
        }
        else if ( grade >= 3 ) {
            return GameClearUI.Grade3SpriteName;
        }
        else {
            return GameClearUI.Grade0SpriteName;
        }
    }

    /// <summary>
    /// The boss-time caption is left out here because it needs the time limit and is formatted in
    /// ShowClearWithGrade.
    /// </summary>
    void Start() {
        KillAllLabel.text = LanguageData.UIString( LanguageKey.Ingame_ClearRank_KillAll );
        NoChangeLabel.text = LanguageData.UIString( LanguageKey.Ingame_ClearRank_NoChange );
        KillScoreLabel.text = LanguageData.UIString( LanguageKey.Ingame_ChallengeScore_KillScore );
        StarScoreLabel.text = LanguageData.UIString( LanguageKey.Ingame_ChallengeScore_StarScore );
        LiveScoreLabel.text = LanguageData.UIString( LanguageKey.Ingame_ChallengeScore_LiveScore );
        TotalScoreLabel.text = LanguageData.UIString( LanguageKey.Ingame_ChallengeScore_TotalScore );
    }

    /// <summary>
    /// Swaps the one-shot victory animation for the idle loop, which stays visible, then holds 1.5
    /// seconds.
    /// </summary>
    public IEnumerator ShowClear() {
        this.VictoryEffect.SetActive( true );
        this.VictoryEffect.animation.Play();
        while ( this.VictoryEffect.animation.isPlaying ) {
            yield return null;
        }

        this.VictoryEffect.SetActive( false );
        this.VictoryEffectIdle.SetActive( true );
        yield return new WaitForSeconds( 1.5f );
    }

    public IEnumerator ShowClearWithGrade( int grade, bool killAll, bool NoChange, bool BossTime, int bossTimeMax ) {

        // Each condition drives a pair, so exactly one of its check and cross is shown.
        this.KillAllCheck.SetActive( killAll );
        this.KillAllX.SetActive( !killAll );
        this.NoChangeCheck.SetActive( NoChange );
        this.NoChangeX.SetActive( !NoChange );
        this.BossTimeCheck.SetActive( BossTime );
        this.BossTimeX.SetActive( !BossTime );
        // The localized boss-time text is used as a format string that receives the limit, so the
        // number appears only where that text has a placeholder for it.
        this.BossTimeLabel.text = string.Format( LanguageData.UIString( LanguageKey.Ingame_ClearRank_BossTime ), bossTimeMax );

        DetailObj.SetActive( true );
        DetailObj.animation.Play();
        while ( this.DetailObj.animation.isPlaying ) {
            yield return null;
        }

        // A one-second pause follows the detail panel before the grade badge, and the closing
        // two-second hold keeps the badge on screen before a waiting caller resumes.
        yield return new WaitForSeconds( 1.0f );

        this.GradeSprite.spriteName = GameClearUI.GetGradeSpriteName( grade );
        this.GradeObj.SetActive( true );
        this.GradeObj.animation.Play();
        while ( this.GradeObj.animation.isPlaying ) {
            yield return null;
        }

        yield return new WaitForSeconds( 2.0f );
    }

    /// <summary>
    /// Starts like ShowClear but without its pause, then reveals the score rows one at a time.
    /// </summary>
    public IEnumerator ShoeClearChallengeScore( int killScore, int liveScore, int starScore ) {
        this.VictoryEffect.SetActive( true );
        this.VictoryEffect.animation.Play();
        while ( this.VictoryEffect.animation.isPlaying ) {
            yield return null;
        }

        this.VictoryEffect.SetActive( false );
        this.VictoryEffectIdle.SetActive( true );

        // All eight labels are hidden first so the rows can appear one by one even if they were
        // shown before.
        this.KillScoreLabel.gameObject.SetActive( false );
        this.LiveScoreLabel.gameObject.SetActive( false );
        this.StarScoreLabel.gameObject.SetActive( false );
        this.TotalScoreLabel.gameObject.SetActive( false );
        this.KillScoreValueLabel.gameObject.SetActive( false );
        this.LiveScoreValueLabel.gameObject.SetActive( false );
        this.StarScoreValueLabel.gameObject.SetActive( false );
        this.TotalScoreValueLabel.gameObject.SetActive( false );

        this.KillScoreValueLabel.text = killScore.ToString();
        this.LiveScoreValueLabel.text = liveScore.ToString();
        this.StarScoreValueLabel.text = starScore.ToString();
        // The total is the sum of the three parts; for example 1200 kill, 300 live and 500 star
        // give 2000.
        this.TotalScoreValueLabel.text = ( killScore + liveScore + starScore ).ToString();

        this.ChallengeDetailObj.gameObject.SetActive( true );
        // Rows appear in the order kill, live, star, total at half-second steps, with a last
        // half-second hold, about 2.5 seconds after the effect ends.
        yield return new WaitForSeconds(0.5f);
        this.KillScoreLabel.gameObject.SetActive( true );
        this.KillScoreValueLabel.gameObject.SetActive( true );
        yield return new WaitForSeconds( 0.5f );
        this.LiveScoreLabel.gameObject.SetActive( true );
        this.LiveScoreValueLabel.gameObject.SetActive( true );
        yield return new WaitForSeconds( 0.5f );
        this.StarScoreLabel.gameObject.SetActive( true );
        this.StarScoreValueLabel.gameObject.SetActive( true );
        yield return new WaitForSeconds( 0.5f );
        this.TotalScoreLabel.gameObject.SetActive( true );
        this.TotalScoreValueLabel.gameObject.SetActive( true );
        yield return new WaitForSeconds( 0.5f );
    }
}

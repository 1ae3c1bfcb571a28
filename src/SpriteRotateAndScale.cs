/*
 * Adds three tweens at start, two half-turn rotations about z and a slight scale-up, and leaves
 * only the scale tween running, with both rotations added but disabled.
 */
using UnityEngine;

public class SpriteRotateAndScale : MonoBehaviour{
    private TweenRotation tweenRotation1;
    private TweenRotation tweenRotation2;
    private TweenScale tweenScale;

	void Start(){
		// rotationTween for frist half
        tweenRotation1 = gameObject.AddComponent<TweenRotation>();
        // The first half turn ends just short of 180 degrees and the second starts just past it.
        // Since 0 and 360 are the same orientation, the split keeps each tween's start and end
        // distinct.
        tweenRotation1.from.x = 0;
        tweenRotation1.from.y = 0;
        tweenRotation1.from.z = 0;
        tweenRotation1.to.x = 0;
        tweenRotation1.to.y = 0;
        tweenRotation1.to.z = 179.999f;
        tweenRotation1.duration = 0.5f;
        tweenRotation1.method = UITweener.Method.EaseInOut;
        tweenRotation1.style = UITweener.Style.Once;
		
		// rotationTween for second half
        tweenRotation2 = gameObject.AddComponent<TweenRotation>();
        tweenRotation2.from.x = 0;
        tweenRotation2.from.y = 0;
        tweenRotation2.from.z = (180.001f);
        tweenRotation2.to.x = 0;
        tweenRotation2.to.y = 0;
        tweenRotation2.to.z = 360;
        tweenRotation2.duration = 0.5f;
        tweenRotation2.method = UITweener.Method.EaseInOut;
        tweenRotation2.style = UITweener.Style.Once;
		
		// scale tween
        tweenScale = gameObject.AddComponent<TweenScale>();
        // Scale grows from 1.4 to 1.5 with bounce easing, played once.
        tweenScale.from.x = 1.4f;
        tweenScale.from.y = 1.4f;
        tweenScale.from.z = 1.4f;
        tweenScale.to.x = 1.5f;
        tweenScale.to.y = 1.5f;
        tweenScale.to.z = 1.5f;
        tweenRotation2.duration = 0.87f;
        tweenScale.method = UITweener.Method.BounceIn;
        tweenScale.style = UITweener.Style.Once;

        tweenRotation1.enabled = (false);
        tweenRotation2.enabled = (false);
        tweenScale.enabled = (true);
	}
	
	void Update(){
	}

}

/*
 * Segmented shield whose pieces are the renderers array. It holds maxNum charge points spread
 * evenly over the pieces, loses one per bullet, and regains one each time 0.2 s passes since the
 * last hit or gain. rendererIdx marks the first intact piece. When a change in charge crosses a
 * piece boundary, a break or show animation starts. Bullets are absorbed only after the initial
 * fade-in, and the object destroys itself when the last piece's break animation ends.
 */
using UnityEngine;
using System.Collections;

public class EnemyShield : MonoBehaviour {
    
    public Renderer[] renderers;
    
    private float[] alphas;
    
    private bool isInit;
    
    /// <summary>
    /// Charge points: num counts down from maxNum on hits and back up on regeneration.
    /// </summary>
    private int maxNum = 20;
    
    private int num = 20;
    
    /// <summary>
    /// Index of the piece taking hits; it moves only when a hit or regeneration crosses a piece
    /// boundary.
    /// </summary>
    private int rendererIdx;
    
    private float regenTime;
    
    private float regenTimeMax = 0.2f;
    
    /// <summary>
    /// Per piece, how many times it has been shown again; a running break anim stops once this changes.
    /// </summary>
    private int[] showCounts;
    
    /// <summary>
    /// Allocates the counters again whenever the renderer count differs, which also resets every
    /// count to zero.
    /// </summary>
    private int ShowCount(int idx)
    {
        if(showCounts == null || showCounts.Length != renderers.Length) showCounts = new int[renderers.Length];
        return showCounts[idx];
    }
	
    public void Init(int maxNum)
    {
        this.maxNum = maxNum;
        this.num = maxNum;
        isInit = false;
        regenTime = 0;
        
        StartCoroutine(ShowAnim());
    }
    
    void OnTriggerEnter(Collider collider) {
        
        if(!isInit) return;
        
        if(num <= 0)         return;
        
        if(collider.tag == TagHelper.BulletTag) {
            
            Hit();
            
            Bullet bullet = collider.gameObject.GetComponent<Bullet>();
            
            if(bullet != null && bullet.gameObject.activeSelf)	bullet.Despawn();
        }
    }
	
	// Update is called once per frame
	void Update () {
        
        // Fades the active piece back down to half alpha over 0.2 s after Hit flashes it to full.
        if(rendererIdx < renderers.Length)
        {
            float alpha = renderers[rendererIdx].material.color.a;
            if(alpha > 0.5f)
            {
                alpha = Mathf.Clamp(alpha - Time.deltaTime / 0.2f, 0.5f, 1f);
                renderers[rendererIdx].material.color = new Color(1f, 1f, 1f, alpha);
            }
        }
        
        regenTime += Time.deltaTime;

        if(regenTime > regenTimeMax)
        {
            Regeneration();
        }
        
	}
    
    void Regeneration()
    {
        if(num >= maxNum)
        {
            return;
        }
        
        num ++;
        
        regenTime = 0f;
        
        int idx = -1;
        
        if(renderers.Length > 0 && maxNum > 0)
        {
            idx = Mathf.FloorToInt((maxNum - num) / ((float)maxNum / (float)renderers.Length));
        }
        
        // Regaining charge can only lower the index. Every piece from the old index down to the
        // new one is shown again, the most recently broken first.
        if(idx < rendererIdx)
        {
            // show anim
            for(int i = rendererIdx - 1; i >= idx; i--)
            {
                StartCoroutine(ShowAnim(i));
            }
            
            rendererIdx = idx;
        }
    }
    
    void Hit()
    {
        if(num <= 0)
        {
            return;
        }
        
        num --;
        
        regenTime = 0f;
        
        int idx = -1;
        
        if(renderers.Length > 0 && maxNum > 0)
        {
            // Maps charge lost to a piece index: with maxNum 20 and 4 pieces there are 5 points
            // per piece, so num 13 gives floor(7 / 5) = 1.
            idx = Mathf.FloorToInt((maxNum - num) / ((float)maxNum / (float)renderers.Length));
        }
        
        // Losing charge can only raise the index, and each newly broken piece gets its own break
        // animation. Otherwise the hit stays inside the current piece, which is flashed to full
        // alpha for Update to fade.
        if(idx > rendererIdx)
        {
            // break anim
            for(int i = rendererIdx; i < idx; i++)
            {
                StartCoroutine(BreakAnim(i));
            }
            
            rendererIdx = idx;
        }
        else
        {
            renderers[idx].material.color = new Color(1f, 1f, 1f, 1f);
        }
    }
    
    IEnumerator BreakAnim(int idx)
    {
        Transform tm = renderers[idx].transform;
        
        Material mat = renderers[idx].material;

        mat.color = new Color(1f, 1f, 1f, 1f);
        
        int shown = ShowCount(idx);
        
        float time = 0;
        
        float scale = 1f;
        
        float alpha = 1f;
        
        while(true) {
            yield return null;
            // Stops early if ShowAnim has restored this piece since the break began, so the two
            // animations don't both set its scale and alpha.
            if(ShowCount(idx) != shown) break;
            time += Time.deltaTime;
            if(time < 0.1f) {
                scale = 1f + time;
                tm.localScale = new Vector3(scale, scale, scale);
            } else {
                scale = 1f + 0.1f;
                tm.localScale = new Vector3(scale, scale, scale);
                break;
            }
        }
        
        time = 0;
        
        while(true) {
            yield return null;
            if(ShowCount(idx) != shown) break;
            time += Time.deltaTime;
            if(time < 1f) {
                // Grows from 1.1 to 1.3 while fading from 0.5 to 0 over one second; at 0.5 s the
                // scale is 1.2 and alpha 0.25.
                scale = 1.1f + time / 5f;
                alpha = 0.5f - time / 1f * 0.5f;
                tm.localScale = new Vector3(scale, scale, scale);
                mat.color = new Color(1f, 1f, 1f, alpha);
            } else {
                scale = 1f + 0.3f;
                alpha = 0f;
                tm.localScale = new Vector3(scale, scale, scale);
                mat.color = new Color(1f, 1f, 1f, alpha);

                break;
            }
        }
        
        // Only the last piece's break removes the whole shield object.
        if(idx == renderers.Length - 1)
            Destroy(gameObject);
        
        yield return null;
    }
    
    IEnumerator ShowAnim(int idx)
    {
        Transform tm = renderers[idx].transform;
        
        Material mat = renderers[idx].material;
        
        // Raising the counter first cancels any break animation still running on this piece.
        int shown = ShowCount(idx) + 1;
        showCounts[idx] = shown;
        
        float scale = 1.1f;
        
        float alpha = 0f;
        
        mat.color = new Color(1f, 1f, 1f, alpha);
        
        tm.localScale = new Vector3(scale, scale, scale);
        
        float time = 0;
        
        while(true) {
            yield return null;
            time += Time.deltaTime;
            if(time < 0.1f) {
                scale = 1.1f - time;
                alpha = time * 5f;
                tm.localScale = new Vector3(scale, scale, scale);
                mat.color = new Color(1f, 1f, 1f, alpha);
            } else {
                scale = 1f;
                alpha = 0.5f;
                
                tm.localScale = new Vector3(scale, scale, scale);
                mat.color = new Color(1f, 1f, 1f, alpha);
            
                break;
            }
        }
        
        yield return null;
    }
    
    /// <summary>
    /// Initial appearance: after one frame it hides every piece, then fades each in turn to alpha
    /// 0.5 over 0.2 s. Only then does the shield accept bullets.
    /// </summary>
    IEnumerator ShowAnim()
    {
        yield return null;
        
        for(int i = 0; i < renderers.Length; i++)
        {
            // to alpha 0
            renderers[i].material.color = new Color(1f, 1f, 1f, 0f);
        }
        
        for(int i = 0; i < renderers.Length; i++)
        {
            float time = 0;
            
            while(true) {
                yield return null;
                
                time += Time.deltaTime;
                
                if(time < 0.2f) {
                    // alpha change
                    renderers[i].material.color = new Color(1f, 1f, 1f, time * 2.5f);
                } else {
                    renderers[i].material.color = new Color(1f, 1f, 1f, 0.5f);
                    break;
                }
            }
        }
        
        isInit = true;
    }
}

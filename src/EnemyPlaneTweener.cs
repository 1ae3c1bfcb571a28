/*
 * Rocks an object about its local z axis as one sine wave per cycle. Each cycle gets a fresh
 * random length of 2–2.5 s and an amplitude of 5–8 degrees.
 */
using UnityEngine;

public class EnemyPlaneTweener : MonoBehaviour {
    
    Quaternion initRotation;
    
    float duration = 0.5f;
    
    float angleMax = 10f;
    
    float elapsedTime;
    
    // Use this for initialization
	void Start () {
        initRotation = transform.localRotation;
        
        duration = Random.Range(2f, 2.5f);
        angleMax = Random.Range(5f, 8f);
        // A random starting phase puts separate instances out of step with each other.
        elapsedTime = Random.Range(0f, duration);
	}
	
	// Update is called once per frame
	void Update () {
        elapsedTime += Time.deltaTime;
        
        if(elapsedTime > duration) {
            // Snaps back to the rest rotation between cycles.
            transform.localRotation = initRotation;
            elapsedTime = 0;
            
            duration = Random.Range(2f, 2.5f);
            angleMax = Random.Range(5f, 8f);
            return;
        }
        
        // calculate angle
        
        float angle = angleMax * Mathf.Sin(2 * Mathf.PI * elapsedTime / duration);
        
        Quaternion addRotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));
        
        transform.localRotation = addRotation * initRotation;
        
        
	}
}

/*
 * Shows an average frame rate in a label, refreshed once every updateInterval seconds and colored
 * red below 10, yellow below 30 and green otherwise. If no label is assigned or found, the
 * component disables itself on the first Update.
 */
using UnityEngine;


public class UIFPS : MonoBehaviour 
{ 
    public UILabel txtFPS; 
     
    public float updateInterval = 0.5F;  
     
    private float accum; 
    private int frames; 
    private float timeleft;  
       
    void Start() 
    { 
        timeleft = updateInterval; 
        if (txtFPS == null)
            txtFPS = GetComponent<UILabel>();
    }   
       
    void Update()    
    { 
        if (txtFPS == null)
        {
            enabled = false;
            DebugEx.Log("DD");
            return;
        }
        float deltaTime = Time.deltaTime;
        timeleft -= deltaTime; 
        // Each sample is that frame's instantaneous rate scaled by timeScale. For example, a 0.02
        // s frame at timeScale 1 adds 50.
        accum += Time.timeScale/deltaTime; 
        ++frames; 
     
        if( timeleft <= 0.0 ) 
        {
            // This is the mean of the per-frame samples since the last refresh. The {0:00} format
            // rounds it to a whole number with at least two digits.
            float fps = accum/frames; 
        
            txtFPS.text = string.Format("{0:00}", fps); 

            if (fps < 10)
                txtFPS.color = Color.red;
            else if (fps < 30)
                txtFPS.color = Color.yellow;
            else
                txtFPS.color = Color.green;
        
            timeleft = updateInterval; 
            accum = 0; 
            frames = 0; 
        } 
    } 
}

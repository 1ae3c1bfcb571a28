/*
 * Flings a debris piece with a random start velocity, pulls it down with gravity, slows it with
 * drag, and after a random lifetime spawns an optional effect and destroys its object.
 */
using UnityEngine;

public class Debris : MonoBehaviour
{
    public Transform DestroyEffect;


    public Vector3 VelOffset = new Vector3(0, 1, 0);
    public Vector3 initRandomVel = new Vector3(3, 3, 3);
    public Vector3 gravity = new Vector3(0, -1, 0);
    public float resistance = 3;

    public float DestroyTimeMin = 0.3f;
    public float DestroyTimeMax = 0.7f;
    private float destroyTime = 0;

    private Vector3 velocity = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void Init()
    {
        // Velocity is VelOffset plus an independent random spread per axis; with the defaults each
        // axis falls within ±3 and y is shifted up by 1.
        velocity = VelOffset
            + new Vector3(Random.Range(-initRandomVel.x, initRandomVel.x),
                          Random.Range(-initRandomVel.y, initRandomVel.y),
                          Random.Range(-initRandomVel.z, initRandomVel.z));

        destroyTime = Random.Range(DestroyTimeMin, DestroyTimeMax);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += velocity * Time.deltaTime;
        velocity += gravity * Time.deltaTime;

        // Drag does not depend on frame rate: velocity shrinks by a factor of 1/(1+resistance) per
        // second, so resistance 3 leaves a quarter of the speed after one second.
        float factor = Mathf.Pow(1 / (1 + resistance), Time.deltaTime);
        velocity = velocity * factor;

        destroyTime -= Time.deltaTime;
        if (destroyTime < 0)
        {

            if (DestroyEffect != null)
            {
                GlobalVariables.SpawnEffect(DestroyEffect, transform.position);
            }

            Destroy(gameObject);
        }
    }

}

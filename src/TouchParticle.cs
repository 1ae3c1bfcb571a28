/*
 * On each left mouse press, casts a camera ray through the cursor onto the world z = 0 plane,
 * moves the emitter to the hit point and emits there.
 */
using UnityEngine;

public class TouchParticle : MonoBehaviour
{
    public Camera camera;
    public ParticleEmitter emitter_once;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            Plane plane = new Plane(new Vector3(0, 0, 1), new Vector3(0, 0, 0));
            float distance = 1;
            // Raycast fails when the ray is parallel to or points away from the plane, and then
            // nothing is emitted.
            if (plane.Raycast(ray, out distance))
            {
                Vector3 point = ray.GetPoint(distance);
                emitter_once.transform.position = point;
                emitter_once.Emit();
            }
        }
    }
}

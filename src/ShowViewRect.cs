/*
 * Draws, in the editor, the main camera's view footprint on the ground plane y = 0 as a white
 * outline. Each viewport corner is cast as a ray and hit against the plane, then the four hit
 * points are joined in order.
 */
using UnityEngine;

public class ShowViewRect : MonoBehaviour
{
	public bool Show = true;
	void OnDrawGizmos()
	{
		if (Show)
		{
			Camera cam = Camera.main;
			Ray[] rayArr = new Ray[4];
			rayArr[0] = cam.ViewportPointToRay(new Vector3(0f, 1f, 0f)); //Top-left
			rayArr[1] = cam.ViewportPointToRay(new Vector3(1f, 1f, 0f)); //Top-right
			rayArr[2] = cam.ViewportPointToRay(new Vector3(1f, 0f, 0f)); //Bottom-right
			rayArr[3] = cam.ViewportPointToRay(new Vector3(0f, 0f, 0f)); //Bottom-left

			Plane p = new Plane(new Vector3(0f, 1f, 0f), new Vector3(0f, 0f, 0f));
			Vector3[] vecArr = new Vector3[4];
			for (int i = 0; i < 4; i++)
			{
				float f;
				p.Raycast(rayArr[i], out f);
				vecArr[i] = rayArr[i].GetPoint(f);
			}

			for (int i = 0; i < 4; i++)
			{
				Gizmos.color = Color.white;
				// The (i + 1) % 4 term wraps index 3 back to 0, which closes the outline.
				Gizmos.DrawLine(vecArr[i], vecArr[(i + 1) % 4]);
			}
		}
	}
}

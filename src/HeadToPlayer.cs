using UnityEngine;

// 타겟을 향하게 회전시킨다.
public class HeadToPlayer : MonoBehaviour
{
	// 처음 회전값. 건드리지 않으면 0이다.
	public Vector3 initRotation = Vector3.zero;

	// 전방 방향을 정규화한 벡터. 실제로 설정할 필요는 없다.
	public Vector3 HeadVector = new Vector3(0,0,1);

	// 상대 벡터를 조절하기 위한 벡터. (1,0,0)을 설정하면 전방X방향만 쳐다보게 된다.
	public Vector3 DiffScale = new Vector3(1,0,1);

	// 각도 조절용 벡터.
	public Vector3 AngleVector = new Vector3(0,0,1);

	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if( Player.Instance == null)
		{
			transform.localRotation = Quaternion.Euler(initRotation);
			return;
		}
		// DiffScale masks the axes, so the default (1,0,1) ignores height.
		Vector3 diff = Player.Instance.transform.position - transform.position;
		Vector3 diff2 = new Vector3(DiffScale.x*diff.x, DiffScale.y*diff.y, DiffScale.z*diff.z);

		float angle = Vector3.Angle(HeadVector, diff2);
		// Vector3.Angle has no sign; the Y of the cross product tells which side the player is on.
		bool bLeft = Vector3.Cross(HeadVector, diff2).y < 0.0f;
		if (bLeft)
		{
			angle = -angle;
		}

		transform.localRotation = Quaternion.Euler(angle * AngleVector + initRotation);

		return;
	}
}

// Stand-in for the standard SmoothFollow camera script: each LateUpdate puts its camera distance behind and
// height above the target, looking at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float height;

	void LateUpdate()
	{
		transform.position = target.position - target.forward * distance + new Vector3(0, height, 0);
		transform.LookAt(target.position);
	}
}

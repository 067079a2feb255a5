using UnityEngine;

public class BulletMove : MonoBehaviour {

	public float speed = 3f;
	private Transform target;

	//called by EnemyScript on the bullet it fires
	public void SetTarget(Transform newTarget)
	{
		target = newTarget;
	}

	// Update is called once per frame
	void Update () {
		// A bullet whose target is gone has nothing to hit.
		if(!target)
		{
			Destroy(this.gameObject);
		}
		else if(Vector3.Distance(transform.position, target.position) <= speed)
		{
			target.GetComponent<HealthManager>().HealthBar();
			Destroy(this.gameObject);
		}
		else
		{
			transform.position += (target.position - transform.position).normalized * speed;
		}
	}
}

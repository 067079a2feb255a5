/*
 * Each frame the vehicle moves 0.9 units forward and turns to face the current target at its own
 * height. Within 9 units of that target it moves on to the next, wrapping from the last back to
 * index 0.
 */
using UnityEngine;

public class Traffic : MonoBehaviour {
	
	const float agentspeed = 120f;
	NavMeshAgent nmg;

	public GameObject[] Targets;
	public GameObject temp;
	int counter;

	// Use this for initialization
	void Start () {
		nmg = GetComponent<NavMeshAgent>();
		nmg.speed = agentspeed;
		counter = 0;

	}
	
	// Update is called once per frame
	void Update () {


		temp = Targets[counter];
		// The step happens before LookAt, so each move uses the previous frame's heading.
		this.transform.position += this.transform.forward * 0.9f;
		this.transform.LookAt(new Vector3(temp.transform.position.x,
		                                  this.transform.position.y,
		                                  temp.transform.position.z));

		if(Vector3.Distance(this.transform.position,temp.transform.position) < 9)
		{
			if(counter == Targets.Length -1)
			{
				counter = 0;
			}
			else
			{
				counter ++;
			}
		}
	
	}
}

/*
 * Drives an enemy that walks a looping waypoint route, watches for the object tagged Player and,
 * when it is close enough, turns toward it and fires bullets aimed at the Enemy transform.
 * FixedUpdate switches between states using the ispetroling, isinArea, attackingtime and resettime
 * fields. Walking keeps refreshing attackingtime, so sight checks run on every walking step. A
 * sighting stops the walk, and after two seconds the enemy runs the route. Five seconds after its
 * last shot, it returns to walking.
 */
using System;
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
	public GameObject Bulletposition;
	public GameObject bullet;
	public Transform Enemy;
	/// <summary>
	/// Time of the last shot, so FiringEnable fires at most once per second.
	/// </summary>
	private float starttime;
	float walkspeed = 0.2F;
	float runspeed = 0.9F;
	public float speed;
	public AudioClip Gunshotspund;
	private CharacterController charactercontroller;
	Vector3 pos;
	public GameObject[] waypoints;
	/// <summary>
	/// Index of the current target waypoint.
	/// </summary>
	int counter;
	private Vector3 lookingDirection;
	private Animator animator;
	public bool ispetroling;
	public bool isinArea;
	float attackingtime;
	bool isdead;
	float resettime;
	void Start ()
	{
		starttime = Time.time;
		charactercontroller = transform.GetComponent<CharacterController>();
		counter = 0;
		animator = transform.GetComponent<Animator>();
	}

	void FixedUpdate ()
	{
		if(isdead!=true)
		{
		if(!ispetroling)
		{
			MoveOnPathwalk(walkspeed);
		}
		
		// Sight checks run only within 2 seconds of the last walking step, so once walking stops
		// they end after 2 seconds and running takes over.
		if (attackingtime+2 > Time.time)
		{ 
			 CheckifInsideArea();
		} 
		else if(isinArea!=true)
		{
			MoveOnPathspeed(runspeed);
		}
		
		}
		
		pos = Vector3.zero;
		
		// Eases the time scale back toward 1; with deltaTime 0.02 each step closes 0.4% of the
		// remaining gap.
		Time.timeScale = Mathf.Lerp (Time.timeScale, 1, Time.deltaTime*.2F);
	
	}

	void FiringEnable ()
	{
		animator.SetBool("Firing", true);
		animator.SetBool("firingtoidle", false);
		if (starttime + 1 < Time.time)
		{
			GameObject clone;
			clone = Instantiate (bullet, Bulletposition.transform.position, Bulletposition.transform.rotation) as GameObject;
			clone.GetComponent<BulletMove>().SetTarget(Enemy);
			audio.PlayOneShot(Gunshotspund);	
			starttime = Time.time;
		}
	}

	void MoveOnPathwalk (float speed)
	{
		animator.SetBool("firingtoidle", true);
		animator.SetBool("Firing", false);
			// Speed is not scaled by deltaTime, so the enemy moves 0.2 units per fixed step, with
			// a small downward push added to keep it grounded.
			pos = transform.forward * speed;
			pos.y -= Time.deltaTime * 18.8F;
			charactercontroller.Move(pos);
			lookingDirection = new Vector3(waypoints[counter].transform.position.x, transform.position.y, waypoints[counter].transform.position.z);
			transform.LookAt(lookingDirection);
			if (Vector3.Distance(transform.position, waypoints[counter].transform.position) < 3)
			{
				// Wraps around: with 4 waypoints, counter 3 becomes 0.
				if (counter == waypoints.Length - 1)
					counter = 0;
				else
					counter++;
			}
		attackingtime = Time.time;
	}
	
	 void MoveOnPathspeed(float speed)
	{
		animator.SetBool("firetorun", true);
		animator.SetBool("Firing", false);
		animator.SetBool("runtowalk", false);
			pos = transform.forward * speed;
			pos.y -= Time.deltaTime * 18.8F;
			charactercontroller.Move(pos);
			lookingDirection = new Vector3(waypoints[counter].transform.position.x, transform.position.y, waypoints[counter].transform.position.z);
			transform.LookAt(lookingDirection);
			if (Vector3.Distance(transform.position, waypoints[counter].transform.position) < 3)
			{
				if (counter == waypoints.Length - 1)
					counter = 0;
				else
					counter++;
			}
		
		// Five seconds after the last shot, clearing ispetroling lets FixedUpdate walk again, and
		// walking refreshes attackingtime.
		if (resettime +5 < Time.time)
		{
			ispetroling = false;
			animator.SetBool("runtowalk", true);
			animator.SetBool("firetorun", false);
			isinArea = true;
			ispetroling = false;
		}
	}

	void CheckifInsideArea()
	{
		GameObject player;		
		//Player Object for which the NPC will look at and shoot a bullet
		player = GameObject.FindGameObjectWithTag("Player");
		if (player)
		{
			float playerdist = Vector3.Distance(transform.position, player.transform.position);
			Vector3 dirToPlayer = (player.transform.position - transform.position).normalized;
			//Returns the cosine of the angle beween two vectors
			float dot = Vector3.Dot(transform.forward, dirToPlayer); 
			Debug.Log(dot);
			// Rejects only a player almost directly behind the enemy.
			if(dot> -0.9F)	
			{
				if (playerdist < 150)
				{
					lookingDirection = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
					transform.LookAt(lookingDirection);
					ispetroling = true;
					FiringEnable();
					resettime = Time.time;
					isinArea= false;
				}
				else
				{
					// Refreshing attackingtime keeps sight checks running while the player is out
					// of range.
					attackingtime = Time.time;
					isinArea = false;
					ispetroling = false;
					Debug.Log(attackingtime);
				}
			}
		}
		
	}
	
	public void PlayerDeath()
	{
		// Stops all movement and firing in FixedUpdate.
		isdead = true;
		animator.Play("Death");
		
	}
}

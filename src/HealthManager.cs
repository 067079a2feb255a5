/*
 * Lowers HP by 10 per hit and hides one health bar segment each time; a hit arriving at zero or
 * less HP ends the game.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour {
	
	public int HP;
	public GameObject Died;
	public GameObject Healthbar;
	public GameObject[] healthbar; 
	private int counter;

	
	// Use this for initialization
	void Start () {
		counter = 0;
	}

	//call this function for decreasing the hp
	public void HealthBar()
	{
		if(HP >0)
		{
			HP -= 10;
			// counter indexes the next segment to hide, so healthbar needs one entry per hit, e.g.
			// HP 30 hides indices 0 to 2.
			healthbar[counter].SetActive(false);
			counter++;
		}
		else
		{
			Debug.Log ("GameOver");
			TimeToDie();
			GameObject.Find("Main Camera").SendMessage("GameOverMessage",2);
		}
	}
	
	public void TimeToDie()
	{
		Instantiate(Died, this.transform.position, this.transform.rotation);
		Destroy(this.gameObject);
	}
}

using UnityEngine;

public class GameOverScript : MonoBehaviour {

	public GameObject GameOver;

	//HealthManager sends this to the Main Camera when the player dies
	public void GameOverMessage(int temp)
	{
		GameOver.SetActive(true);
	}
}

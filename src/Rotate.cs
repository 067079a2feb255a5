/*
 * Spins this object slowly and swings the SmoothFollow camera between two framings. Starting after
 * 2 seconds and every 4 seconds after that, the flags flip, so distance and height ease toward 15
 * and 8, then back toward 8 and 5.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public SmoothFollow Sf;
	bool startAnimationup = false;
	bool startanimationdown = false;

	// Use this for initialization
	void Start () {
		startAnimationup = false;

		InvokeRepeating("setTheFlags",2,4);
			}
	
	// Update is called once per frame
	void Update () {

		this.transform.Rotate(0,0.3f,0);

		if(startAnimationup)
		{
			Sf.distance = Mathf.Lerp(Sf.distance,15f,Time.deltaTime* 1f);
		}
		if(!startAnimationup)
		{
			Sf.distance = Mathf.Lerp(Sf.distance,8f,Time.deltaTime* 1f);
		}
		
		if(startanimationdown)
		{
			Sf.height = Mathf.Lerp(Sf.height,8f,Time.deltaTime* 1f);
		}
		if(!startanimationdown)
		{
			Sf.height = Mathf.Lerp(Sf.height,5f,Time.deltaTime* 1f);
		}
	
	}

	void setTheFlags()
	{
		// Both flags start false and always flip together, so they always hold the same value.
		startAnimationup = !startAnimationup;
		startanimationdown = !startanimationdown;
	}
}

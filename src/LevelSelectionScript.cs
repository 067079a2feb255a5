/*
 * Runs a level picker from mouse raycasts. Left and Right step through Images and refresh the lock
 * overlay, and Select loads the shown level if it is unlocked. Back returns to scene 0, and the
 * unlock count comes from the "levels" preference.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

	public Transform[] Levels;
	private RaycastHit hit;

	private int unlocklevel;

	public GameObject Left;
	public GameObject Right;
	public Sprite[] Images;
	public GameObject BackButton;


	public AudioClip touch;
	public GameObject Loading;
	public SpriteRenderer CenterImage;

	private int Counter;
	public GameObject Locks;
	public GameObject Select;

	// Use this for initialization
	void Start () {
		if(Application.platform == RuntimePlatform.Android)
		{
			AdmobAd.Instance().LoadInterstitialAd(false);
		}
		Counter = 0;
		// An unset value of 0 is replaced with 1, so the first level is always unlocked.
		if(PlayerPrefs.GetInt("levels",0) == 0)
		{
			PlayerPrefs.SetInt("levels",1);
		}
		unlocklevel = PlayerPrefs.GetInt("levels");
	}
	
	// Update is called once per frame
	void Update () {

		Ray cameray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(cameray, out hit))
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(hit.collider.gameObject == Right)
				{
					// Counter stays within 0 to Images.Length - 1, so Images is never indexed out
					// of range.
					if(Counter < Images.Length - 1)
					{
						Counter ++;
						CenterImage.sprite = Images[Counter];
						CheckIflocked();

						audio.PlayOneShot(touch);
					}

				}

				if(hit.collider.gameObject == Left)
				{
					if(Counter > 0)
					{
						Counter --;
						CenterImage.sprite = Images[Counter];
						CheckIflocked();

						audio.PlayOneShot(touch);
					}
				}

				if(hit.collider.gameObject == Select)
				{
					audio.PlayOneShot(touch);
					CheckLevelIslocked(Counter);
				}


				if(hit.collider.gameObject == BackButton)
				{
					audio.PlayOneShot(touch);
					Application.LoadLevel(0);
				}



			}
		}
	
	}

	public void CheckLevelIslocked(int index)
	{
		
		// unlocklevel counts unlocked levels, so indices 0 to unlocklevel - 1 are playable; with
		// levels = 3, indices 0, 1 and 2 load.
		if(index<unlocklevel)
		{


			// Scene numbers are offset by 2, so index 0 maps to scene 2, and that same number is
			// saved under "level".
			PlayerPrefs.SetInt("level", (index +2));
			PlayerPrefs.Save();

			Loading.SetActive(true);

			Application.LoadLevel(index+2);

		}
	}
	 
	void CheckIflocked()
	{
		if(Counter < unlocklevel)
		{
			Locks.SetActive(false);
		
		}
		else
		{
			Locks.SetActive(true);
		}
	}
}

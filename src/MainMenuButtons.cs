/*
 * Handles the main menu buttons, each of which plays the touch sound before loading scene 1,
 * opening a store page or quitting. On Android, Escape opens an exit dialog and disables the other
 * three buttons until No re-enables them.
 */
using UnityEngine;

public class MainMenuButtons : MonoBehaviour {

	public AudioClip touch;
	public GameObject ExitDialoge;
	public GameObject Yes;
	public GameObject No;
	public GameObject play;
	public GameObject Moreapps;
	public GameObject rateus;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				ExitDialoge.SetActive(true);
				// Disabling these buttons keeps clicks from reaching them while the dialog is
				// shown, and On_Noclick restores exactly these three.
				play.GetComponent<UnityEngine.UI.Button>().interactable = false;
				Moreapps.GetComponent<UnityEngine.UI.Button>().interactable = false;
				rateus.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
		}
	
	}

	public void PlayClick()
	{
		audio.PlayOneShot(touch);
		Application.LoadLevel(1);
	}

	public void MoreApps()
	{
		audio.PlayOneShot (touch);
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Dev+Team");
	}

	public void On_Noclick()
	{
		audio.PlayOneShot(touch);
		ExitDialoge.SetActive(false);
		play.GetComponent<UnityEngine.UI.Button>().interactable = true;
		Moreapps.GetComponent<UnityEngine.UI.Button>().interactable = true;
		rateus.GetComponent<UnityEngine.UI.Button>().interactable = true;
	}

	public void On_YesClick()
	{
		audio.PlayOneShot(touch);
		// Application.Quit has no effect in the editor, so Yes only closes the app in a build.
		Application.Quit();
	}

	public void RateUS()
	{
		audio.PlayOneShot(touch);
		Application.OpenURL("market://details?id=com.exampledev.carTransporter3d");
	}
}

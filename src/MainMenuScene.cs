/*
 * One script plays two roles in a menu background scene, chosen by act. A dog walks toward a
 * target while a pivot spins. A thief starts in its death animation and walks the same way until
 * isdead is set. When the dog gets within 14 units of Thief, it jumps, plays the thief's death
 * animation and marks both as dead, which stops their movement.
 */
using UnityEngine;

public class MainMenuScene : MonoBehaviour {

	public enum Actions{Dog = 1,thief=2}
	public GameObject[] Targets;
	public Actions act;

	private int counter;
	private Vector3 pos;
	private CharacterController cc;

	private Animator animator;
	public float speed;

	public bool isdead = false;


	public Transform Thief;
	public Transform Pivot;

	void Start()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Bottom);
			AdmobAd.Instance().ShowBannerAd();
			AdmobAd.Instance().ShowInterstitialAd();
			AdmobAd.Instance().LoadInterstitialAd(false);
			Ads.ShowLeadboltIntertestial();
		}
		cc = GetComponent<CharacterController>();

		if(act == Actions.thief)
		{
			animator = GetComponent<Animator>();
			animator.Play("Death");
		}
		// counter never changes afterwards, so both roles always head to Targets[1] and Targets
		// needs at least two entries.
		counter = 1;
	}

	void Update()
	{
		if(act == Actions.Dog)
		{
			Pivot.transform.Rotate(0,0.5f,0);
		}
		if(!isdead && act == Actions.Dog) ForDog();
		if(!isdead && act == Actions.thief) ForThief();
	}

	void ForThief()
	{
		Vector3 _TargetPos = new Vector3(Targets[counter].transform.position.x,this.transform.position.y,Targets[counter].transform.position.z);
		this.transform.LookAt(_TargetPos);
		// The forward step is speed units per frame, while the downward 18 is scaled by deltaTime,
		// so at 60 fps it is 0.3 units per frame.
		pos = this.transform.forward * speed;
		pos.y -= 18 * Time.deltaTime;
		cc.Move (pos);
		pos = Vector3.zero;

	}

	void ForDog()
	{
		Vector3 _TargetPos = new Vector3(Targets[counter].transform.position.x,this.transform.position.y,Targets[counter].transform.position.z);
		this.transform.LookAt(_TargetPos);
		pos = this.transform.forward * speed;
		pos.y -= 18 * Time.deltaTime;
		cc.Move (pos);
		pos = Vector3.zero;
		Debug.Log(Vector3.Distance(this.transform.position,Thief.position));
		if(Vector3.Distance(this.transform.position,Thief.position) <14)
		{
			this.transform.animation.Play("jump");
			Thief.GetComponent<Animator>().Play("Death");
			Thief.GetComponent<MainMenuScene>().isdead = true;
			this.isdead = true;

		}
	}
}

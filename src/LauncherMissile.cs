/*
 * Holds a missile until StartIgnition, which detaches it from its parent, shows fast smoke and
 * starts a timer cloned from the scene object named Timer. When Update sees the timer fire, it
 * slows the smoke and sends SetMoveEnable true to this GameObject's scripts.
 */
using UnityEngine;

public class LauncherMissile : MonoBehaviour {
	
	public GameObject Smoke;
	private ParticleSystem smokeParticles;
	private Timer ignitionTimer;
	private bool isMissileLaunched;
	public float timerDuration=1;
	
	
	// Use this for initialization
	void Awake () {
		smokeParticles  = Smoke.GetComponent<ParticleSystem>();
		smokeParticles.startSpeed=0;
		Smoke.SetActive(false);
		
		ignitionTimer = CreateTimer(timerDuration);
		
	}
	
	void Start () {
		
		
	}
	
	public void StartIgnition()
	{
		// isMissileLaunched makes ignition one-shot; later calls do nothing.
		if(!isMissileLaunched)
		{
			transform.parent=null;
			isMissileLaunched=true;
			Smoke.SetActive(true);
			ignitionTimer.StartTimer();
			smokeParticles.startSpeed=-15;
		}
		
	}
	
	void Update () {
		if(ignitionTimer.Toggle())
		{
			isMissileLaunched=true;
			ignitionTimer.Stop();
			smokeParticles.startSpeed=-1;
			transform.SendMessage("SetMoveEnable", true,SendMessageOptions.DontRequireReceiver);
		}
	
	}
	
	private Timer CreateTimer(float delay_)
	{
		GameObject timerGo 	= (GameObject)Instantiate(GameObject.Find("Timer"), Vector3.zero, Quaternion.identity);
		Timer timer = (Timer)timerGo.GetComponent("Timer");
		timer.SetTimeDuration(delay_);
		return timer;
	}

}

/*
 * Plays the boss quick-time-event visuals in step with QTEManager's index: each step from 0 to 7
 * fires its effects once per run, guarded by its own flag. When no event is running, every flag is
 * reset and all particle systems are stopped, so the next event replays the full sequence.
 * Background speed is stored at start, cut during step 3 and restored at step 4 or 5.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class QTEEffect1: QTEEffect {
	public GameObject effect0 ,effect1,effect2,effect2b,effect4 ,boss ,effect6;
	public GameObject[] qteEffects;
	public float delay0;
	public float delay1;
	private GameObject playerEffect;
	private float storedBGSpeed;
	private bool beginEffect0 = true;
	private bool beginEffect1 = true;
	private bool beginEffect2 = true;
	private bool beginEffect3 = true;
	private bool beginEffect4 = true;
	private bool beginEffect5 = true;
	private bool beginEffect6 = true;
	private bool beginEffect7 = true;
	public GameObject darkPlane1;

	void Start () {
		// The scene objects found by name replace any inspector assignments to those fields.
		boss = LevelManage._instance.bossPlane.gameObject;
		effect0 = GameObject.Find("Effect0");
		effect1 = GameObject.Find("Effect1");
		effect2 = GameObject.Find("Effect2");
		effect2b = GameObject.Find("Effect2b");
		effect4 = GameObject.Find("Effect4");
		effect6 = GameObject.Find("Effect6");
		// Kept so later steps can restore the exact speed instead of undoing the 0.02 factor.
		storedBGSpeed = GameData.bgSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==0 && beginEffect0)
		{
			beginEffect0 = false;
			// Both coroutines wait delay0, so the bullets clear as effect0 starts.
			StartCoroutine(KillBullet());
			StartCoroutine(DelayEffect0());
		}
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==1 && beginEffect1)
		{
			beginEffect1 = false;
			StartCoroutine(BossRotate());
			effect1.GetComponent<ParticleSystem>().Play ();
		}
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==2 && beginEffect2)
		{
			beginEffect2 = false;
			effect2.GetComponent<ParticleSystem>().Play ();
			effect2b.GetComponent<ParticleSystem>().Play ();
		}
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==3 && beginEffect3)
		{
			beginEffect3 = false;
			// Slows scrolling to 2 percent, so a speed of 10 becomes 0.2.
			GameData.bgSpeed *= 0.02f;
			darkPlane1.SetActive(true);
			boss.transform.rotation = Quaternion.Euler(Vector3.zero);
		}
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==4 && beginEffect4)
		{
			// Setting the stored value rather than dividing gives back exactly 10 in that example.
			GameData.bgSpeed = storedBGSpeed;
			darkPlane1.SetActive(false);
			beginEffect4 = false;
			effect2.GetComponent<ParticleSystem>().Stop();
			effect6.GetComponent<ParticleSystem>().Play();
			effect6.GetComponent<Animator>().SetTrigger("go");
		}
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==5 && beginEffect5)
		{
			// Step 5 repeats the restore, so speed and the dark plane recover even if the index
			// jumps past step 4.
			GameData.bgSpeed = storedBGSpeed;
			darkPlane1.SetActive(false);
			beginEffect5 = false;
			effect2.GetComponent<ParticleSystem>().Stop();
			if(PresentPlayer._Instance!=null)
				PresentPlayer._Instance.transform.GetChild(0).GetComponent<ChangeMat>().Begin();
			// Player IDs 101 to 105 pick qteEffects entries 0 to 4; the chosen effect is attached
			// to the player at its origin.
			if(PresentPlayer._Instance.ID == 101)
				playerEffect = Instantiate(qteEffects[0]);
			else if(PresentPlayer._Instance.ID == 102)
				playerEffect = Instantiate(qteEffects[1]);
			else if(PresentPlayer._Instance.ID == 103)
				playerEffect = Instantiate(qteEffects[2]);
			else if(PresentPlayer._Instance.ID == 104)
				playerEffect = Instantiate(qteEffects[3]);
			else if(PresentPlayer._Instance.ID == 105)
				playerEffect = Instantiate(qteEffects[4]);
			playerEffect.transform.parent = PresentPlayer._Instance.transform;
			playerEffect.transform.localPosition = Vector3.zero;
			playerEffect.transform.localRotation = PresentPlayer._Instance.transform.rotation ;
		}
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==6 && beginEffect6)
		{
			if(PresentPlayer._Instance!=null)
				PresentPlayer._Instance.transform.GetChild(0).GetComponent<ChangeMat>().End();
			beginEffect6 = false;
			effect4.GetComponent<ParticleSystem>().Play ();
			effect4.GetComponent<Animator>().SetTrigger("go");
			// Removes the player-attached effect made at step 5.
			Destroy(playerEffect.gameObject);
		}
		// Step 7 ends the same material change and removes the effect, but plays effect6 instead
		// of effect4.
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==7 && beginEffect7)
		{
			if(PresentPlayer._Instance!=null)
				PresentPlayer._Instance.transform.GetChild(0).GetComponent<ChangeMat>().End();
			beginEffect7 = false;
			effect6.GetComponent<ParticleSystem>().Play ();
			effect6.GetComponent<Animator>().SetTrigger("go");
			Destroy(playerEffect.gameObject);
		}
		
		if(!QTEManager.Instance.isRunning)
		{
			// Resetting on every idle frame readies all steps for the next run.
			beginEffect5 = true;
			beginEffect7 = true;
			beginEffect0 = true;
			beginEffect1 = true;
			beginEffect2 = true;
			beginEffect3 = true;
			beginEffect4 = true;
			beginEffect6 = true;
			if(effect0 != null)
				effect0.GetComponent<ParticleSystem>().Stop ();
			if(effect1 != null)
				effect1.GetComponent<ParticleSystem>().Stop ();
			if(effect2 != null)
				effect2.GetComponent<ParticleSystem>().Stop ();
			if(effect2b != null)
				effect2b.GetComponent<ParticleSystem>().Stop ();
			if(effect4 != null)
				effect4.GetComponent<ParticleSystem>().Stop ();
			if(effect6 != null)
				effect6.GetComponent<ParticleSystem>().Stop ();
		}
	}
	IEnumerator DelayEffect0()  
     {  
         yield return new WaitForSeconds(delay0);
		effect0.GetComponent<ParticleSystem>().Play ();
     } 
	IEnumerator BossRotate()  
     {  
         yield return new WaitForSeconds(delay1);
		 // A 0.01-second tween, which snaps the boss to this rotation after delay1; step 3 later
		 // resets it to zero.
		 boss.transform.DORotate(new Vector3(348,5,66),0.01f);
     }
	IEnumerator KillBullet()  
     {  
         yield return new WaitForSeconds(delay0);
		BulletPool.Instance.ClearPool();
     }
  
}

/*
 * Pickup item moved by a Rigidbody. Awake applies the inspector velocity, and Update freezes and
 * restores that velocity while LevelControl reports a pause. When absorb is on and the player is
 * alive, the item starts lerping toward the player once it is within absorbRadius, and it keeps
 * doing so from then on. Down items also move by velocity each frame and can be deactivated from
 * the start; Bounce items only become deactivatable after disapperTime. Touching the Player
 * deactivates the item once, then calls the subclass's Trigger and spawns optional effects.
 */
using UnityEngine;

/// <summary>
/// The class for item
/// </summary>
public abstract class BaseItem : MonoBehaviour
{
	/// <summary>
	/// Spawn position.
	/// </summary>
	public Vector3 spawnPosition;

	/// <summary>
	/// The item identifier.
	/// </summary>
	public int itemId;

	/// <summary>
	/// The velocity.
	/// </summary>
	public Vector3 velocity;

	/// <summary>
	/// The type of the movement.
	/// </summary>
	public ItemMovementType movementType;

	/// <summary>
	/// The disapper time.
	/// </summary>
	public float disapperTime;

	/// <summary>
	/// The eff prefab.
	/// </summary>
	public GameObject effPrefab;

	/// <summary>
	/// The destroy prefab.
	/// </summary>
	public GameObject destroyPrefab;
	/// <summary>
	/// Whether to absorb
	/// </summary>
	public bool useAbsorb;
	public float absorbRadius;
	public float absorbSpeed;

	private Transform myTransform;
	private Rigidbody myRigidbody;

	private float timer;
	/// <summary>
	/// Once true, touching a Bound trigger or any collision deactivates the item.
	/// </summary>
	private bool canDestroyByBound;
	private bool inAbsorb;
	[HideInInspector]
	public Transform absorbTransform;

	private Vector3 storedVelocity;
	private bool pauseFlag;
	/// <summary>
	/// Consumed flag that blocks a second Player pickup until OnEnable clears it for pool reuse.
	/// </summary>
	[SerializeField]
	private bool isTrue;

	void Awake()
	{
		isTrue = false;
		myTransform = transform;
		myRigidbody = transform.GetComponent<Rigidbody>();

		myRigidbody.velocity = velocity;

		if (movementType == ItemMovementType.Down)	
		{
			canDestroyByBound = true;
		}
	}

	void Start()
	{
		if (useAbsorb)
		{
			absorbTransform = PresentPlayer._Instance.transform;
		}
	}

	protected void Update()
	{
		// pauseFlag makes the velocity be saved only on the first paused frame, so later paused
		// frames cannot overwrite it with zero.
		if (!pauseFlag && (LevelControl._Instance!=null) && LevelControl._Instance.isPause)
		{
			storedVelocity = myRigidbody.velocity;
			myRigidbody.velocity = Vector3.zero;
			pauseFlag = true;
		}
		if ((LevelControl._Instance!=null) && LevelControl._Instance.isPause)
		{
			return;
		}
		if (pauseFlag)
		{
			myRigidbody.velocity = storedVelocity;
			pauseFlag = false;
		}






		if (useAbsorb && absorbTransform != null&&!PresentPlayer._Instance.IsDeath)
		{
			if (inAbsorb)
			{
				myRigidbody.velocity = Vector3.zero;
				// The lerp factor is absorbSpeed times deltaTime, so absorbSpeed 5 at 60 fps
				// closes about 8% of the remaining gap each frame.
				myTransform.position = Vector3.Lerp(myTransform.position, absorbTransform.position, absorbSpeed * Time.deltaTime);
				return;
			}
			else
			{
				if (Vector3.Distance(myTransform.position, absorbTransform.position) <= absorbRadius)
				{
					inAbsorb = true;
				}
			}
		}

		if (movementType == ItemMovementType.Down)
		{
			myTransform.position += velocity * Time.deltaTime;
		}
		// Down items already have this flag from Awake, so the Bounce timing below only runs for
		// other movement types.
		if (canDestroyByBound)
		{
			return;
		}
		if (movementType == ItemMovementType.Bounce)
		{
			timer += Time.deltaTime;
			if (timer >= disapperTime)
			{
				canDestroyByBound = true;
			}
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player"&&!PresentPlayer._Instance.IsDeath && !isTrue)
		{
			//用以解决两倍速及双倍弹幕时仍重复吸收情况
			//吃以后过个0.1秒消失,该物体受到trigger检测为false,造成吃请况
			//在此加判断并设置为可一次吃处理
			gameObject.SetActive(false);
			isTrue = true;
			GameHUD.Instance.setBiaoqing(2);
			Trigger(col);
			//播放特效
			if (effPrefab != null)
			{
				EffManager.Instance.CreateObject(effPrefab, PresentPlayer._Instance.transform.position, Quaternion.identity);
			}
			if (destroyPrefab != null)
			{
				EffManager.Instance.CreateObject(destroyPrefab, myTransform.position, Quaternion.identity);
			}
		}
		if (col.tag == "Bound")
		{
			if (canDestroyByBound)
			{
				gameObject.SetActive(false);
			}
		}
	}
	void OnCollisionEnter(Collision col)
	{
		if (canDestroyByBound)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	///吸收使用效果的 Absorb.
	/// </summary>
	public void OpenAbsorb()
	{
		useAbsorb = true;
	}

	void OnEnable()
	{
		isTrue = false;
	}

	/// <summary>
	/// Trigger.
	/// </summary>
	/// <param name="col">Col.</param>
	protected abstract void Trigger(Collider col);
}

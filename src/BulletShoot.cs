/*
 * Main bullet weapon that fires pooled Bullet objects in timed patterns from a coroutine. OnStart
 * resolves the pool id of prefab and, for text shapes, parses textAsset into a character grid
 * whose columns become the shots of a group. AutoShootCoroutine nests three loops: single shots
 * spaced by bulletDelay, rotation passes that sweep the angle, and groups spaced by groupDelay and
 * limited by groupCount. CreateBullet lays out one shot as a single bullet, an nWay fan, or the
 * 'o' cells of one grid column. Enemy-type shooters hold fire while the player is to their right,
 * and every loop waits out pauses.
 */
using UnityEngine;
using System.Collections;

/// <summary>
///	主武器
/// </summary>
public class BulletShoot : BaseShoot
{
	public GameObject prefab;

	//偏移发射出的位置
	public Vector3 offset;
	//子弹速度
	public float speed = 10;
	//每发子弹发射的延迟时间
	public float bulletDelay = 0.1f;
	//子弹群发射的延迟时间
	public float groupDelay = 0.5f;
	//每组子弹连续发射个数
	public int bulletCount = 5;
	//发射的子弹组的数目,小于零不做限制,一直循环发射子弹
	public int groupCount = -1;
	//锁定攻击目标,沿Xz轴
	public bool autoLock;
	//一直锁定攻击目标
	public bool isAlwaysLock;
	public bool lockOnAxis = true;
	//子弹发射的角度补偿
	public float rotationOffset;
	//每次发射子弹后,角度偏移的大小
	public bool useRotationMovement;
	public float rotationAngle;
	public int rotationLoops;
	public bool isReverse;
	public bool isRandom;
	public float randomAngle;
	//N路,大于一起作用
	public int nWay = 1;
	public float nWayOffset;
	//在nWay大于1时起作用,发射子弹的范围
	public float spreadAngle = 45f;
	public bool useTextShape;
	public TextAsset textAsset;
	public GameObject fireEffect;

	protected int subId;
	private int count;
	private int waveCount;
	private int loopCount;
	private bool reverseFlag;
	private int way;
	private float shootAngle;
	private char[,] texts;
	private string textString;
	private Transform myTransform;
	private bool curLock = true;
	protected override void OnStart()
	{
		myTransform = transform;
		loopCount = rotationLoops;
		waveCount = groupCount;
		// prefab must be registered in BulletPool, and BulletPool.Awake must already have run, or
		// this lookup throws.
		subId = BulletPool.Instance.GoToId[prefab];
		way = nWay;
		if(useTextShape)
		{
			textString = textAsset.text;
			int curline = 0;
			int curChar = 0;
			for(int i= 0; i < textString.Length;i++)
			{
				if(textString[i] == '\n')
				{

					// Rows are estimated from the first line length and columns equal that length
					// without '\r'; e.g. "o.o\no.o\no.o" has its first newline at 3, giving 13/4 =
					// 3 rows by 3 columns.
					texts = new char[(textString.Length+2)/(i+1),textString[i-1] == '\r' ? i-1 : i];

					break;
				}
			}
			// Each grid column is one shot, so a group fires one shot per column.
			bulletCount = texts.GetLength(1);
			for(int j = 0; j < textString.Length;j++)
			{
				if(textString[j] == '\n')
				{
					curChar = 0;
					curline++;
				}
				else if(textString[j] == '\r')continue;
				else 
				{
					// Carriage returns are skipped so CRLF text fills the same grid as LF text.
					texts[curline,curChar] = textString[j];
					curChar++;
				}
			}
		}


	}

	void OnEnable()
	{
		StopShoot();
		if(autoShoot)
		{
			AutoShoot();
		}

	}

	void OnDisable()
	{
		count = 0;
		reverseFlag = false;

		StopShoot();
	}
	void OnDestroy()
	{
		StopShoot();
	}

	/// <summary>
	/// Auto shoot
	/// </summary>
	public override void AutoShoot()
	{
		StopShoot();
		StartCoroutine(AutoShootCoroutine(false));
	}

	/// <summary>
	/// Auto shoot coroutine
	/// </summary>
	IEnumerator AutoShootCoroutine(bool singleShoot, float timer = 0)
	{
		// timer delays the first shot; Shoot passes its argument here, while AutoShoot uses 0.
		yield return new WaitForSeconds(timer);
		while ((LevelControl._Instance!=null) && (LevelControl._Instance.isPause))
		{
			yield return null;
		}
		while (PresentPlayer._Instance != null && bulletType == BulletType.Enemy && PresentPlayer._Instance.transform.position.x > transform.position.x)
		{
			yield return null;
		}
		yield return new WaitForSeconds(startTime);
		while(true)
		{
			while (LevelControl._Instance != null && LevelControl._Instance.isPause)
			{
				yield return null;
			}
			while (PresentPlayer._Instance != null && bulletType == BulletType.Enemy && PresentPlayer._Instance.transform.position.x > transform.position.x)
			{
				yield return null;
			}
			while (true)
			{
				while (LevelControl._Instance != null && LevelControl._Instance.isPause)
				{
					yield return null;
				}
				while (PresentPlayer._Instance != null && bulletType == BulletType.Enemy && PresentPlayer._Instance.transform.position.x > transform.position.x)
				{
					yield return null;
				}
				//发射子弹前先更新是否锁定目标标志
				curLock = true;
				while(true)
				{
					if (fireEffect != null)
					{
						var obj = Instantiate(fireEffect);
						obj.transform.SetParent(transform);
						obj.transform.localPosition = Vector3.zero;
					}
					while(LevelControl._Instance!=null && LevelControl._Instance.isPause)
					{
						yield return null;
					}

					while(PresentPlayer._Instance!= null && PresentPlayer._Instance.transform.position.x > transform.position.x && bulletType == BulletType.Enemy)
					{
						yield return null;
					}
					if (useRotationMovement)
					{
						// The sweep angle grows by rotationAngle per step; e.g. rotationAngle 10
						// with count 3 aims 30 degrees off.
						shootAngle = rotationAngle * count;
					}
					if (lockOnAxis)
					{
						if (autoLock && !isAlwaysLock && curLock)
						{
							if(PresentPlayer._Instance!=null)
								myTransform.LookAt(PresentPlayer._Instance.transform);
						}
						// The X Euler angle is the aim angle; when forward points against +x it is
						// mirrored to 180 minus x.
						float tempAngle = transform.eulerAngles.x;
						if (Vector3.Dot(transform.forward, Vector3.right) < 0)
						{
							tempAngle = 180 - tempAngle;
						}
						CreateBullet(shootAngle + tempAngle + rotationOffset);

						// With autoLock but not isAlwaysLock, only the first shot of each pass
						// re-aims; curLock is reset before each pass and after each group.
						curLock = false;
						
					}
					else
					{
						CreateBullet(shootAngle + rotationOffset);
					}
					//旋转但没禁止掉时,往返旋转
					if (!isReverse || (isReverse && !useRotationMovement) || (useRotationMovement && !isReverse))
					{
						count++;
					}
					else if (!reverseFlag)
					{
						count++;
					}
					else
					{
						//旋转往返
						count--;
					}
					//单发子弹延迟
					yield return new WaitForSeconds(bulletDelay);
					if (!isReverse || (isReverse && !useRotationMovement) || (useRotationMovement && !isReverse))
					{
						if (count >= bulletCount)
						{
							count = 0;
							break;
						}
					}
					else if (!reverseFlag)
					{
						if (count >= bulletCount)
						{
							// Turning at bulletCount - 2 avoids repeating the last step; with
							// bulletCount 5 the counts run 0..4, then 3..0, then 0..4 again.
							count = bulletCount - 2;
							reverseFlag = !reverseFlag;
							break;
						}
					}
					else if (count < 0)
					{
						count = 0;
						reverseFlag = !reverseFlag;
						break;
					}

				}
				//一组子弹单发部分结束

				//不是旋转模式时跳出(为了能发射另一组子弹还能循环探测角色死亡)
				//旋转模式下开始循环
				if (!useRotationMovement)
				{
					// Without rotation one pass ends the group, so the outer loop can run its
					// pause and player checks again.
					break;
				}
				// loopCount starts at rotationLoops and ends the rotation phase when it reaches 0,
				// then reloads; rotationLoops 3 gives three passes, while 0 or less goes negative
				// and sweeps forever.
				loopCount--;
				if (loopCount < 0)
				{
					continue;
				}


				if (loopCount == 0)
				{
					loopCount = rotationLoops;
					break;
				}
			}

			
			// A single Shoot stops after one phase, skipping groupDelay and the group count.
			if (singleShoot)break;
			//一组子弹单发直线部分结束
			yield return new WaitForSeconds(groupDelay);
			//一组子弹发射结束
			curLock = true;




			//发射子弹组的数目,waveCount小于零不做限制,一直循环发射子弹
			if (waveCount < 0)
			{
				continue;
			}
			// groupCount 3 fires three groups and exits; groupCount 0 also repeats forever,
			// because the first decrement makes it negative.
			waveCount--;
			if (waveCount == 0)
			{
				break;
			}
		}

		// A pooled sub-shooter returns itself to the pool under objId when its pattern finishes.
		if(isSub) BulletPool.Instance.Push(gameObject,objId);

	}

	/// <summary>
	/// Shoot weapon.
	/// </summary>
	public override void Shoot(float timer = 0)
	{
		StopShoot();
		StartCoroutine(AutoShootCoroutine(true, timer));
	}

	/// <summary>
	/// Stop shoot.
	/// </summary>
	public override void StopShoot()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// This method is create bullet or other 
	/// </summary>
	void CreateBullet(float angle)
	{
		if(useTextShape)
		{
			if(spreadAngle>=360f)
			{
				// A full circle uses one extra division so the first and last bullets do not
				// overlap; e.g. 4 rows at 360 degrees are spaced 90 degrees apart.
				way = texts.GetLength(0)+1;
			}
			else way = texts.GetLength(0);
			for (int i = 0; i < texts.GetLength(0); i++)
			{
				// Only 'o' cells in the current column (count) spawn bullets; any other character
				// leaves a gap.
				if(texts[i,count] == 'o')
				{
					var sub = BulletPool.Instance.PopWithoutActive(subId);
					if (lockOnAxis)
					{
						if (Vector3.Dot(transform.forward, Vector3.right) >= 0)
						{
							// Rows are centred on the muzzle along transform.up; e.g. 3 rows with
							// nWayOffset 1 sit at -1, 0 and +1, in the reverse order when facing
							// left.
							sub.transform.position = transform.position + offset + transform.up * (-nWayOffset * (texts.GetLength(0) - 1) / 2 + i * nWayOffset);
						}
						else
						{
							sub.transform.position = transform.position + offset + transform.up * (nWayOffset * (texts.GetLength(0) - 1) / 2 - i * nWayOffset);
						}
						
					}
					else
					{
						sub.transform.position = transform.position + offset +
							Vector3.up * (nWayOffset * (texts.GetLength(0) - 1) / 2 - i * nWayOffset);
					}
					
					var subAngle = way > 1 ? angle + spreadAngle / 2 - i * spreadAngle / (way-1) : angle;
	
					if (isRandom)
					{
						// The random jitter lies within plus or minus half of randomAngle around
						// the computed angle.
						sub.transform.eulerAngles = new Vector3(subAngle + Random.Range(-randomAngle/2, randomAngle/2), 90, 0);
					}
					else
					{
						sub.transform.eulerAngles = new Vector3(subAngle, 90, 0);
					}
					var bullet = sub.GetComponent<Bullet>();

					SetToBullet(bullet);

					// The bullet is activated only after its position, rotation and stats are set.
					sub.SetActive(true);
				}
			}
		}
		else
		{
			if (nWay <= 1)
			{
				var sub = BulletPool.Instance.PopWithoutActive(subId);
				sub.transform.position = transform.position + offset;
				
				if (isRandom)
				{
					sub.transform.eulerAngles = new Vector3(angle + Random.Range(-randomAngle/2, randomAngle/2), 90, 0);
				}
				else
				{
					sub.transform.eulerAngles = new Vector3(angle, 90, 0);
				}
				var bullet = sub.GetComponent<Bullet>();
				
				SetToBullet(bullet);
				
				sub.SetActive(true);
			}
			else
			{
				if (spreadAngle >= 360f)
				{
					way = nWay + 1;
				}
				else
				{
					way = nWay;
				}
				for (int i = 0; i < nWay; i++)
				{
					var sub = BulletPool.Instance.PopWithoutActive(subId);
					if (lockOnAxis)
					{
						if (Vector3.Dot(transform.forward, Vector3.right) >= 0)
						{
							sub.transform.position = transform.position + offset + transform.up * (-nWayOffset * (nWay - 1) / 2 + i * nWayOffset);
						}
						else
						{
							sub.transform.position = transform.position + offset + transform.up * (nWayOffset * (nWay - 1) / 2 - i * nWayOffset);
						}
						
					}
					else
					{
						sub.transform.position = transform.position + offset +
							Vector3.up * (-nWayOffset * (nWay - 1) / 2 + i * nWayOffset);
					}
					
					// The fan starts at angle plus half the spread and steps down by
					// spread/(way-1); e.g. nWay 3 with spread 45 gives +22.5, 0 and -22.5.
					var subAngle = angle + spreadAngle / 2 - i * spreadAngle / (way-1);
					
					if (isRandom)
					{
						sub.transform.eulerAngles = new Vector3(subAngle + Random.Range(-randomAngle/2, randomAngle/2), 90, 0);
					}
					else
					{
						sub.transform.eulerAngles = new Vector3(subAngle, 90, 0);
					}
					var bullet = sub.GetComponent<Bullet>();
					
					SetToBullet(bullet);
					
					sub.SetActive(true);
				}
			}
		}

	}

	public override void SetToShooter(int damage, BulletType bulletType)
	{
		this.damage = damage;
		this.bulletType = bulletType;
	}

	void SetToBullet(Bullet bullet)
	{
		bullet.damage = damage;
		bullet.speed = speed;
		bullet.bulletType = bulletType;
		// objID carries this shooter's pool id for the bullet prefab.
		bullet.objID = subId;
		bullet.isPenetrate = isPenetrate;
		bullet.isHoming = isHoming;
	}

	/// <summary>
	/// With isAlwaysLock the aim is refreshed every frame instead of once per pass.
	/// </summary>
	void Update()
	{
		//一直锁定的情况下每帧都LookAt
		if (autoLock && (PresentPlayer._Instance!=null)&& isAlwaysLock)
			myTransform.LookAt(PresentPlayer._Instance.transform);
	}
}

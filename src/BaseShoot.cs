using UnityEngine;
/// <summary>
///	It is base class of weapons.
/// </summary>
public abstract class BaseShoot : MonoBehaviour
{
	/// <summary>
	/// The damage of weapon
	/// </summary>
	public int damage;
	/// <summary>
	/// should auto shoot.
	/// </summary>
	public bool autoShoot;
	/// <summary>
	/// start time
	/// </summary>
	public float startTime;
	public BulletType bulletType;
	public bool isPenetrate;
	public bool isHoming;
	public bool isSub;
	[HideInInspector]
	public int objId;



	/// <summary>
	/// Auto shoot weapon,If this method is not implemented,not have an automatic launch
	/// </summary>
	public abstract void AutoShoot();

	/// <summary>
	/// Shoot weapon.
	/// </summary>
	public abstract void Shoot(float timer = 0);

	/// <summary>
	/// Stop shoot
	/// </summary>
	public abstract void StopShoot();

	/// <summary>
	/// Sets to shoot.
	/// </summary>
	public abstract void SetToShooter(int damage, BulletType type);

	void Awake()
	{
		OnAwake();
	}

	protected virtual void OnAwake()
	{

	}

	void Start()
	{
		OnStart();
	}

	protected virtual void OnStart()
	{

	}
}

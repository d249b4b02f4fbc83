// Stand-in for the UltraReal weapon system asset's ammo base: Unity's Start and Update hand on to
// OnStart and OnUpdate, and DamageTarget keeps the target it was handed.
using UnityEngine;

namespace UltraReal.WeaponSystem;

public class UltraRealAmmoBase : MonoBehaviour
{
	public GameObject _hitPrefab;
	public GameObject damagedTarget;
	public Transform CachedTransform { get; private set; }

	void Start()
	{
		CachedTransform = transform;
		OnStart();
	}

	void Update() => OnUpdate();
	protected virtual void OnStart() { }
	protected virtual void OnUpdate() { }
	protected void DamageTarget(GameObject target) => damagedTarget = target;
}

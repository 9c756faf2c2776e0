/*
 * Gives each climb its power from a swappable function of the base power and a climb count that
 * rises by one per call, so the first climb passes 0. The function starts as the constant base
 * power. While the girl is alive, holding Space climbs every frame; GirlReallyDead stops that and
 * triggers the death animation.
 */
using System;
using UnityEngine;

/// <summary>
/// 大根にしがみつく女子高生
/// </summary>
public class Girl : MonoBehaviour
{
	public float gravity = Physics.gravity.y;
	public float power = 10.0f;
	public float withstandTime = 1.0f;
	public float fatiguePower = 3.0f;
	public float fatigueWithstandTime = 0.5f;

	/// <summary>力と登った回数から、一回登る力を決める</summary>
	Func<float, int, float> getPowerFunc;
	int climbCount;
	Animator animator;

	public bool IsDead { get; private set; }

	private void Awake()
	{
		animator = GetComponent<Animator>();
		ResetGetPowerFunc();
	}

	private void Update()
	{
		if (!IsDead && Input.GetKey(KeyCode.Space))
		{
			Debug.Log("Girl climbs with power " + Climb());
		}
	}

	/// <summary>
	/// One climb: the power it gives.
	/// </summary>
	public float Climb()
	{
		return getPowerFunc(power, climbCount++);
	}

	public void ChangeGetPowerFunc(Func<float, int, float> func)
	{
		getPowerFunc = func;
	}

	public void ResetGetPowerFunc()
	{
		getPowerFunc = (power, climbCount) => power;
	}

	public void GirlReallyDead()
	{
		IsDead = true;
		animator.SetTrigger("Dead");
	}
}

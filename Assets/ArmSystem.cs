/*
 * Serializable holder for three bone transforms of a keeper arm.
 */
using UnityEngine;

[System.Serializable]
public class ArmSystem
{
	public Transform bone1 , bone2 , bone3;
}

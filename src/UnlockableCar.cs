/*
 * Serializable pair of a save key and a car's locked flag.
 */
using System;
using UnityEngine;

[Serializable]
public class UnlockableCar {

	public string saveName;
	public bool locked;
}

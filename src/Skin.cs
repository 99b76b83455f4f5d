/*
 * Named groups of scene objects that are shown or hidden together. WeaponSkin adds an animator
 * controller and an attack sound name, each exposed through a read-only property.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

[System.Serializable]
public class Skin {
	[SerializeField] private string name;
	/// <summary>
	/// Public so that EnemyView.RemoveShadow can replace the array with a filtered copy.
	/// </summary>
	[SerializeField] public GameObject[] elements;

	public string Name { get { return name; } }

	public void SetActive (bool value) {
		foreach( GameObject element in elements) {
			element.SetActive(value);
		}
	}
}

[System.Serializable]
public class WeaponSkin : Skin {
	[SerializeField] private RuntimeAnimatorController animationController;
	[SerializeField] private string attackSound;

	public RuntimeAnimatorController AnimationController { get { return animationController; } }
	public string AttackSound { get { return attackSound; } }
}

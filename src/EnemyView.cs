/*
 * Drives an enemy's Animator through triggers and a Health float, shows one named skin out of
 * several, and plays sounds through a UISound source. CombatView calls Create, Delay, Attack,
 * Damage, Dead, SetHealth and SetSkin, while RemoveShadow runs from the editor's context menu.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

public class EnemyView : MonoBehaviour {
	[SerializeField] private Animator animator;
	[SerializeField] private Skin[] skins;
	[SerializeField] private UISound source;
	[SerializeField] private string damageSound;
	[SerializeField] private string attackSound;
	[SerializeField] private string deadSound;

	public void Create () {
		animator.SetTrigger("Create");
		// Health starts at the full ratio of 1, on the same scale SetHealth uses.
		animator.SetFloat("Health", 1);
	}

	public void Delay () {
		animator.SetTrigger("Delay");
	}

	public void Attack () {
		// Set before the trigger, so the Attack transition sees a fresh random AttackType between
		// 0 and 1.
		animator.SetFloat("AttackType", Random.value);
		animator.SetTrigger("Attack");
	}

	public void Damage () {
		animator.SetTrigger("Damage");
	}

	public void Dead () {
		animator.SetTrigger("Dead");
	}

	public void SetHealth (int health, int maxHealth) {
		float value = (float)health / (float)maxHealth;
		animator.SetFloat("Health", value);
	}

	public void SetSkin (string name) {
		// Hides every skin first, then shows each one whose Name matches. With no match all skins
		// stay hidden, and skins with duplicate names all show.
		foreach( Skin skin in skins) {
			skin.SetActive(false);
		}

		foreach( Skin skin in skins) {
			if( name == skin.Name ) {
				skin.SetActive(true);
			}
		}
	}

	[ContextMenu("Remove shadow")]
	public void RemoveShadow () {
		foreach( Skin skin in skins) {
			List<GameObject> list = new List<GameObject>(skin.elements);
			list.RemoveAll(element => element.name == "shadow");
			skin.elements = list.ToArray();
		}
	}

	public void DamageSound () {
		source.PlaySound(damageSound);
	}

	public void AttackSound () {
		source.PlaySound(attackSound);
	}

	public void DeadSound () {
		source.PlaySound(deadSound);
	}
}

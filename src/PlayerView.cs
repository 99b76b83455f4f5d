/*
 * Drives the player model. It fires animator triggers for combat events, switches helmet, weapon
 * and armor skins by name, plays sounds through a UISound source, and can pulse a red glow on
 * weapon materials. Awake gathers the glow materials once, only when redGlow is set, and Super's
 * coroutine animates that set. SetWeapon also swaps the animator controller and the attack sound,
 * so the chosen weapon decides what Attack and AttackSound do.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PlayerView : MonoBehaviour
{
    private const string IntencityParameter = "_Intencity";

    [SerializeField]
    private Animator animator;

    private string layerName;

    [SerializeField]
    private Skin[] helmets;

    [SerializeField]
    private WeaponSkin[] weapons;

    [SerializeField]
    private Skin[] armors;

    [SerializeField]
    private bool redGlow;

    [SerializeField]
    private UISound source;

    /// <summary>
    /// Not serialized; SetWeapon sets it from the matching weapon, so it stays null until a known
    /// weapon name is set.
    /// </summary>
    private string attackSound;

    [SerializeField]
    private string damageSound;

    [SerializeField]
    private string deadSound;

    /// <summary>
    /// Distinct weapon material instances that have the _Intencity property, filled in Awake.
    /// </summary>
    private Material[] sharedMaterialsRedGlow;

    public void Create()
    {
        animator.SetTrigger("Create");
    }

    public void Health()
    {
    }

    public void Durability()
    {
    }

    /// <summary>
    /// Starts the glow before the trigger; with redGlow off there are no glow materials and only the
    /// trigger fires.
    /// </summary>
    public void Super()
    {
        if (redGlow)
        {
            StartCoroutine(StartRedGlowForWeapons());
        }

        animator.SetTrigger("Super");
    }

    public void Attack()
    {
        animator.SetTrigger("Attack");
    }

    public void Damage()
    {
        animator.SetTrigger("Damage");
    }

    public void Dead()
    {
        animator.SetTrigger("Dead");
    }

    /// <summary>
    /// Only skins whose Name equals the argument stay active; an unknown name hides all of them.
    /// </summary>
    public void SetHelmet(string name)
    {
        foreach (Skin helmet in helmets)
        {
            helmet.SetActive(name == helmet.Name);
        }
    }

    public void SetWeapon(string name)
    {
        foreach (WeaponSkin weapon in weapons)
        {
            weapon.SetActive(name == weapon.Name);

            // If several weapons share a name, the last one in the array sets the controller and
            // sound.
            if (name == weapon.Name)
            {
                animator.runtimeAnimatorController = weapon.AnimationController;
                attackSound = weapon.AttackSound;
            }
        }
    }

    public void SetArmor(string name)
    {
        foreach (Skin armor in armors)
        {
            armor.SetActive(name == armor.Name);
        }
    }

    public void AttackSound()
    {
        source.PlaySound(attackSound);
    }

    public void DamageSound()
    {
        source.PlaySound(damageSound);
    }

    public void DeadSound()
    {
        source.PlaySound(deadSound);
    }

    void Awake()
    {
        if (!redGlow)
        {
            return;
        }

        // Flattens the elements of every weapon, including hidden ones, so the glow covers
        // whichever weapon is equipped later.
        IEnumerable<GameObject> allWeaponsElements = weapons.SelectMany(g => g.elements, (g, gel) => gel);

        List<Material> allSharedMaterials = new List<Material>();

        foreach (GameObject element in allWeaponsElements)
        {
            // The true argument includes inactive children, which is how unequipped weapons are
            // reached.
            Renderer[] elementRenderers = element.GetComponentsInChildren<Renderer>(true);

            foreach (Renderer elementRenderer in elementRenderers)
            {
                // Renderer.materials gives per-renderer instances, so the glow changes these
                // instances and not the shared asset materials.
                foreach (Material elementMaterial in elementRenderer.materials)
                {
                    // A material reached through several elements is added only once.
                    var notContains = !allSharedMaterials.Contains(elementMaterial);

                    if (elementMaterial != null)
                    {
                        var hasIntencityProperty = elementMaterial.HasProperty(IntencityParameter);
                        if (hasIntencityProperty)
                        {
                            if (notContains)
                            {
                                allSharedMaterials.Add(elementMaterial);
                            }
                        }
                    }
                }
            }
        }

        sharedMaterialsRedGlow = allSharedMaterials.ToArray();
    }

    /// <summary>
    /// Rises from 0 at 1.25 per second until the value reaches 0.8, which takes about 0.64 s, jumps
    /// to 1, then falls at 3 per second for about 0.33 s. The final loop writes 0 so no positive
    /// value remains after the last frame.
    /// </summary>
    IEnumerator StartRedGlowForWeapons()
    {
        float timer = 0;

        while (timer < 0.8f)
        {
            foreach (var sharedM in sharedMaterialsRedGlow)
            {
                sharedM.SetFloat(IntencityParameter, timer);
            }

            timer += Time.deltaTime * 1.25f;

            yield return null;
        }

        timer = 1;

        while (timer > 0)
        {
            foreach (var sharedM in sharedMaterialsRedGlow)
            {
                sharedM.SetFloat(IntencityParameter, timer);
            }

            timer -= Time.deltaTime * 3;

            yield return null;
        }

        foreach (var sharedM in sharedMaterialsRedGlow)
        {
            sharedM.SetFloat(IntencityParameter, 0);
        }
    }
}

using UnityEngine;

/// <summary>
/// The hit splashes of plain attacks, shown by the struck hero's BuffManager.
/// </summary>
public static class AttackEffectSystem {

    /// <summary>The cut splash of a fighter's blow on the target.</summary>
    public static void GoHurtEffect_Fighter(HeroManager target) {
        if (target == null) {
            return;
        }
        BuffManager buffManager = target.GetComponent<BuffManager>();
        if (buffManager != null) {
            buffManager.HurtEffect(target.Transform.position, target.Transform.rotation, 0);
        }
    }

    /// <summary>The shot splash of an archer's or a wizard's arrow on the target.</summary>
    public static void GoHurtEffect_Shot(HeroManager target, int character) {
        if (target == null) {
            return;
        }
        BuffManager buffManager = target.GetComponent<BuffManager>();
        if (buffManager != null) {
            buffManager.HurtEffect(target.Transform.position, target.Transform.rotation, character);
        }
    }
}

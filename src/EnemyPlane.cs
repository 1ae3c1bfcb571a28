/*
 * Ordinary enemy destroyed at once: it despawns, then spawns DestroyEffect at its position if one
 * is assigned.
 */
using UnityEngine;
using System;

using Random = UnityEngine.Random;

public class EnemyPlane : EnemyBase
{
    public Transform DestroyEffect;

    protected override void PlayDestroyEffect()
    {
        Despawn();

        if(DestroyEffect != null)
        {
            GlobalVariables.SpawnEffect(DestroyEffect, tm.position);
        }
    }
}

using UnityEngine;

// The Beast takes damage as an enemy does, but leaves a horcrux when killed; the level gates count them.
public class Boss_Helath : EnemyAttack
{
    protected override void Die(){
        PlayerController.total_horcrux++;
        Destroy(gameObject);
    }
}

using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public int maxHealth=100;
    int currentHealth;
    void Start()
    {
        currentHealth=maxHealth;
    }
    public void TakeDamage(int damage){
        currentHealth-=damage;
        if(currentHealth<=0){
            score.count++;
            Destroy(gameObject);
        }
    }
}

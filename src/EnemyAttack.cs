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
            Die();
        }
    }
    // A killed Kaali adds one to the score label.
    protected virtual void Die(){
        score.count++;
        Destroy(gameObject);
    }
}

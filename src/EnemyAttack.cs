using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public int maxHealth=100;
    int currentHealth;
    // Start is called before the first frame update
    void Start()
    {
        currentHealth=maxHealth;
    }
    public void TakeDamage(int damage){
        currentHealth-=damage;
        if(currentHealth<=0){
            // A killed Kaali adds one to the score label.
            score.count++;
            Destroy(gameObject);
        }
    }
}

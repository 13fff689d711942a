using UnityEngine;

public class Boss_Helath : MonoBehaviour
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
            // A killed Beast leaves a horcrux; the level gates count them.
            PlayerController.total_horcrux++;
            Destroy(gameObject);
        }
    }
}

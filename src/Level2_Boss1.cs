/*
 * Controls a boss's facing and melee hit against a player. LookAtPlayer turns the boss toward the
 * player's side. Attack checks a circle around attackPoint and either hurts the player or plays a
 * blocked sound. Axe_Sound plays the swing audio. None of these methods is called within this
 * class.
 */
using UnityEngine;

public class Level2_Boss1 : MonoBehaviour
{
    public Transform player;
    public bool isFlipped;

    public int attackDamage = 20;
    public Vector3 attackOffset;
    public float attackRange = 1f;
    public LayerMask attackMask;

    public Transform attackPoint;
    public AudioSource sound;
    public AudioSource axe_sound;
  public AudioSource player_hurt;


    /// <summary>
    /// isFlipped is true after the boss turns toward a player on its right and false after it turns
    /// toward one on its left, so each branch runs once per side change instead of on every call.
    /// </summary>
    public void LookAtPlayer()
    {
        Vector3 flipped = transform.localScale;
        flipped.z *= -1f;

        if (transform.position.x>player.position.x&&isFlipped)
        {
            transform.localScale = flipped;
            transform.Rotate(0f, 180f, 0f);
            isFlipped=false;
        }
        else if(transform.position.x<player.position.x&&!isFlipped)
        {
            transform.localScale = flipped;
            transform.Rotate(0f, 180f, 0f);
            isFlipped=true;
        }
    }

    public void Attack(){
        Vector3 pos = transform.position;
        pos += transform.right*attackOffset.x;
        pos += transform.up*attackOffset.y;

        // Only one collider in attackMask is taken, and its object must carry a PlayerController.
        // A shielded player takes no damage, and only the blocked sound plays.
        Collider2D colInfo = Physics2D.OverlapCircle(attackPoint.position,attackRange,attackMask);
        if(colInfo!=null ){
            print("hello");
            if(!colInfo.GetComponent<PlayerController>().isShield){
                 player_hurt.Play();
                 colInfo.GetComponent<PlayerController>().TakeDamage(attackDamage);
            }
            else{
                sound.Play();
            }
        }
        
    }
    public void Axe_Sound(){
        axe_sound.Play();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

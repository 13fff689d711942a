/*
 * Runs the player's movement, combat, health and level progression. Update only latches input and
 * drains health while the player touches a trap. FixedUpdate reads the latched keys, applies jump,
 * run, shield and attack, then feeds the Animator. Damage flows into the shared static
 * Health_Bar.health, and reaching zero starts a timed switch to GameOver. Trigger zones load later
 * scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    //PlayerMovement Variables
    [SerializeField]
    private float speed=10f;
    [SerializeField]
    private float jumpForce=10f;
    //Some physics Variables
    [SerializeField]
    private Transform groundCheckPos;
    [SerializeField]
    private float groundCheckRadius;
    [SerializeField]
    private LayerMask whatIsGround;
    //component
    [SerializeField]
    public static Animator anim;
    public GameObject health1,health2,health3;
    /// <summary>
    /// Static, so the count is shared by every instance and kept across scene loads, which lets the
    /// trigger checks in later levels compare it.
    /// </summary>
    public static int total_horcrux;
    private Rigidbody2D rBody;

    //varibles
    private bool isFacingRight=true;
    public bool dead;

    public bool isDamage;
    public bool isShield;
    public int count;
    private int healthCount=3;
    public float attackRange=0.5f;
    public int attackDamage=40;
    public AudioSource attackSound;

    //Some Other physics varibles
    private bool isGrounded;
    private bool isAttack;
    private bool isPressF;
    private bool isPressQ,isPressW,isPressFire1;
    private bool isLevel2;
    public Transform attackPoint; 
    public LayerMask enemyLayers;
    public int i;
    // Start is called before the first frame update
    void Start()
    {
        rBody=GetComponent<Rigidbody2D>();
        anim=GetComponent<Animator>();
    }
    public void Exit(){
        SceneManager.LoadScene("MainMenu");
    }

    // Update is called once per frame
    void Update()
    {
        if(isLevel2&&Input.GetKeyDown(KeyCode.F))
        {
            isPressF=true;
        }
        // Key-downs wait here for the next physics step.
        isPressQ|=Input.GetKeyDown(KeyCode.Q);
        isPressW|=Input.GetKeyDown(KeyCode.W);
        isPressFire1|=Input.GetButtonDown("Fire1");
       
        if(isDamage==true){
            // While isDamage is set, health drains continuously. Over one second the deltaTime
            // terms sum to 1, so with a fixedDeltaTime of 0.02 the loss is 50 per second at any
            // frame rate.
            Health_Bar.health-=Time.deltaTime/Time.fixedDeltaTime;
        }
        

    }
    private void FixedUpdate() 
    {
        isGrounded=GroundCheck();
        if(isLevel2==true&&isPressF==true){
            SceneManager.LoadScene("Level2");
        }
        // The dead flag makes this run once per death and stops horizontal input until the
        // coroutine clears it.
        if(Health_Bar.health<=0&&!dead){
            dead=true;
        healthCount--;
        print("Player is Dead");
        anim.Play("Death");
         StartCoroutine(death());
        }
         
        //Jump
        if(isGrounded&&Input.GetAxis("Jump")>0&&rBody.velocity.y<=0){
            rBody.AddForce(new Vector2(0,jumpForce));
        }
        if (isPressFire1)
        {
            anim.Play("Shield");
        }

        if(dead==false){
            float xMove=Input.GetAxis("Horizontal");
            rBody.velocity=new Vector2(xMove*speed,rBody.velocity.y);
        }

       
        // Facing follows the sign of the velocity, so at an x velocity of 0 the player keeps its
        // last direction.
        if(isFacingRight==true&&rBody.velocity.x<0){
            Flip();
        }
        else if(isFacingRight==false&&rBody.velocity.x>0){
            Flip();
        }
        //Sheild
        if(isPressQ)
        {   
                isShield=true;
        }
        // This is checked after Q, so if Q is pressed while E is held in the same step, the shield
        // ends up off.
        if(Input.GetKey(KeyCode.E))
        {
            isShield=false;
        }
       
        //jump Attack
        if(isPressW&&!isGrounded){
            isAttack=true;
            Attack();
        }
        else if(isPressW&&isGrounded){
            isAttack=false;
            Attack();
        }
        isPressQ=isPressW=isPressFire1=false;
        
        anim.SetFloat("xSpeed",Mathf.Abs(rBody.velocity.x));
        anim.SetFloat("ySpeed",Mathf.Abs(rBody.velocity.y));
        anim.SetBool("isGrounded",isGrounded);
        anim.SetBool("isAttack",isAttack);
        anim.SetBool("isShield",isShield);
        
    }
    private bool GroundCheck()
    {
        return Physics2D.OverlapCircle(groundCheckPos.position,groundCheckRadius,whatIsGround);

    }
    public void TakeDamage(float attackDamage){
        Health_Bar.health-=attackDamage;
    }
    private void Flip()
    {
        Vector3 currScale=transform.localScale;
        currScale.x *=-1;
        transform.localScale=currScale;
        isFacingRight=!isFacingRight;
    }

    private void Attack()
    {
        anim.SetTrigger("Attack");
        // Every collider in enemyLayers within the circle is hit and dispatched by tag. An object
        // with one of these tags must carry the matching component, and other tags are ignored.
        Collider2D[] hitEnemies=Physics2D.OverlapCircleAll(attackPoint.position,attackRange,enemyLayers);

        foreach(Collider2D enemy in hitEnemies){
           if(enemy.gameObject.tag=="Kaali")
           {
               enemy.GetComponent<EnemyAttack>().TakeDamage(attackDamage);
           }
           else if(enemy.gameObject.tag=="Beast"){
               print("ffff");
               enemy.GetComponent<Boss_Helath>().TakeDamage(attackDamage);
           }
           else if(enemy.gameObject.tag=="Gholum"){
               print(enemy.gameObject.tag);
               enemy.GetComponent<Gholum_controller>().Die();
           }
        }

    }
    public void AttackSound(){
        attackSound.Play();
    }
    public void OnCollisionEnter2D(Collision2D collision) 
    {
    if(collision.gameObject.CompareTag("moving_platform")){
        print("moving");
      // Parenting to the platform makes the player move with it until OnCollisionExit2D detaches
      // it.
      transform.parent=collision.gameObject.transform;  
    }  
    if(collision.gameObject.CompareTag("Traps"))
    {
        isDamage=true;
    }else if(collision.gameObject.CompareTag("Rocks"))
    {
        anim.SetTrigger("Rock");
        StartCoroutine(Destroy_enemy(collision));
    }

    
    }

    public void OnCollisionExit2D(Collision2D collision) 
    {
    if(collision.gameObject.CompareTag("moving_platform")){
      transform.parent=null;  
    } 
     if(collision.gameObject.CompareTag("Traps"))
    {
        isDamage=false;
    } 
    }
    private IEnumerator Destroy_enemy(Collision2D col)
    {

        yield return new WaitForSeconds(1f);
        Destroy(col.gameObject);
    }
    void OnDrawGizmosSelected(){
        if(attackPoint==null){
            return;
        }
        Gizmos.DrawWireSphere(attackPoint.position,attackRange);
    }
    
    IEnumerator death()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("GameOver");
        dead=false;
    }

    private void OnTriggerEnter2D(Collider2D collision) 
    {
       // Boss entries load their scenes unconditionally, while the Level2, Level3 and GameOver
       // zones need total_horcrux to equal exactly 1, 2 and 3.
       if(collision.gameObject.CompareTag("Level2"))
       {
           if(total_horcrux==1){
               SceneManager.LoadScene("Level2");
           }
       }
       else if(collision.gameObject.CompareTag("Level_1_Boss_Entry"))
       {
            SceneManager.LoadScene("Level1_boss");
       }
       else if(collision.gameObject.CompareTag("Level2_boss_Entry"))
       {
            SceneManager.LoadScene("Level_2 Boss");
       }
       else if(collision.gameObject.CompareTag("Level3_Boss_Entry"))
       {
            SceneManager.LoadScene("Level3_Boss");
       }
       else if(collision.gameObject.CompareTag("GameOver"))
       {
          if(total_horcrux==3){
              SceneManager.LoadScene("GameOver");
          }
       }
       else if(collision.gameObject.CompareTag("Level3"))
       {
          if(total_horcrux==2){
              SceneManager.LoadScene("Level3");
          }
       }
       
    }
    private void OnTriggerExit2D(Collider2D collision) 
    {
       // Leaving the zone clears both flags so a later F press does not load Level2.
       if(collision.gameObject.CompareTag("Level2"))
       {
           isLevel2=false;
           isPressF=false;
       }
       
    }
   
}

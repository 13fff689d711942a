using UnityEngine;

public class Moving_platform : MonoBehaviour
{
    public Transform pos1,pos2;
    public float speed;
    public Transform startPos;
    
    Vector3 nextPos;
    
    // Start is called before the first frame update
    void Start()
    {
        nextPos=startPos.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Exact Vector3 equality works because MoveTowards lands exactly on the target once within
        // one step.
        if(transform.position==pos1.position){
            nextPos=pos2.position;
        }
        if(transform.position==pos2.position){
            nextPos=pos1.position;
        }

        // Speed is in units per second; with timeScale at 0 the platform stops.
        transform.position =Vector3.MoveTowards(transform.position,nextPos,speed*Time.deltaTime);
    }
    private void OnDrawGizmos(){
       Gizmos.DrawLine(pos1.position,pos2.position); 
    }
}

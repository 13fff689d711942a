/*
 * One Die message adds one to score.count and removes the Gholum.
 */
using UnityEngine;

public class Gholum_controller : MonoBehaviour
{
    public void Die(){
        score.count++;
        Destroy(gameObject);
    }
}

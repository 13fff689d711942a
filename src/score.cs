using UnityEngine;
using UnityEngine.UI;
public class score : MonoBehaviour
{
    /// <summary>
    /// Static so any script can add to the score without a reference; it persists across scene
    /// loads.
    /// </summary>
    public static int count;
Text scr;
    // Start is called before the first frame update
    void Start()
    {
       scr=GetComponent<Text>(); 
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame, so changes to count show within one frame.
        scr.text="Score "+count.ToString();
    }
}

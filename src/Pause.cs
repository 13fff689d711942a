/*
 * Escape toggles a pause menu by freezing Time.timeScale and showing PauseMenu. pauseState tracks
 * which way the next press goes: 0 means running and 1 means paused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public GameObject PauseMenu;
    private int pauseState;
    
    public void Pause1()
    {
        pauseState=1;
        Time.timeScale=0f;
        PauseMenu.SetActive(true);
    }
   public void Resume(){
       pauseState=0;
       PauseMenu.SetActive(false);
       Time.timeScale=1f;
   }
    public void Exit(){
        SceneManager.LoadScene("MainMenu");
    }
    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale is global and survives scene loads, so a scene left while paused would
        // otherwise start frozen.
        Time.timeScale=1f;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown("escape")&& pauseState==0)
        {
            Pause1();
        }
        else if(Input.GetKeyDown("escape")&&pauseState==1)
        {
            Resume();
        }
        
    }
   
}

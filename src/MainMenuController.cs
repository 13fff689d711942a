/*
 * Menu button handlers that play a click and either switch scenes by name or quit the application.
 * Each scene name must be in the build settings for LoadScene to find it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
      public AudioSource clickSound;
    public void StartGame(){
       clickSound.Play();
        SceneManager.LoadScene("Level1");    
    }

    public void Resume(){
       
    }
    public void MainMenu(){
        clickSound.Play();
        SceneManager.LoadScene("MainMenu");
    }
    public void Controls(){
        SceneManager.LoadScene("Controllers");
    }
    public void Exit(){
       
        SceneManager.LoadScene("MainMenu");
    }
    public void QuitGame(){
       clickSound.Play();
       Application.Quit();
    }
}

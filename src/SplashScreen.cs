/*
 * Fades splashImage in and out, then loads the scene named by loadlevel. Start runs as a
 * coroutine: alpha starts at 0 and fades to 1 over 1.5s, holds until 2.5s, then fades out over
 * 2.5s. The scene load follows 5 seconds after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    public Image splashImage;
    public string loadlevel;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        splashImage.canvasRenderer.SetAlpha(0f);
        FadeIn();
        yield return new WaitForSeconds(2.5f);
        FadeOut();
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene(loadlevel);
    }
    void FadeIn()
    {
        splashImage.CrossFadeAlpha(1f,1.5f,false);
    }
    void FadeOut()
    {
        splashImage.CrossFadeAlpha(0f,2.5f,false);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;
using UnityEngine.UI;

public class Health_Bar : MonoBehaviour
{
    /// <summary>
    /// Static so the player can damage itself without a reference; full again when a level starts.
    /// </summary>
    public static float health;
    public float maxHealth=100f;
    Image bar;
    // Start is called before the first frame update
    void Start()
    {
        bar=GetComponent<Image>();
        health=maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        bar.fillAmount=health/maxHealth;
    }
}

using UnityEngine;
using UnityEngine.UI;

public class Health_Bar : MonoBehaviour
{
    /// <summary>Static so the player can damage itself; full again when a level starts.</summary>
    public static float health;
    public float maxHealth=100f;
    Image bar;
    void Start()
    {
        bar=GetComponent<Image>();
        health=maxHealth;
    }

    void Update()
    {
        bar.fillAmount=health/maxHealth;
    }
}

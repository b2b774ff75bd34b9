using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu text handles this UI script.
/// </summary>
public class TextFading : MonoBehaviour
{
    public Text pressKeyText;
    public float alpha;

    void Update()
    {
        // Alpha oscillates between 0 and 1 with a two-second period.
        alpha = Mathf.PingPong(Time.time, 1); 
        // A zero-duration cross-fade sets alpha immediately.
        pressKeyText.CrossFadeAlpha(alpha, 0, true);
    }
}

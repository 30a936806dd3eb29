using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the running special action's time as a fill that runs down; hidden when none runs.
/// </summary>
public class SpecialActionTimeUI : MonoBehaviour
{
    public Text skillName;

    public bool playerIsUsingSpecialAction;

    private float duration;

    private float timeLeft;

    void Update()
    {
        Image image = GetComponent<Image>();
        image.enabled = playerIsUsingSpecialAction;
        timeLeft = Mathf.Max(0, timeLeft - Time.deltaTime);
        image.fillAmount = duration > 0 ? timeLeft / duration : 0;
    }

    public void FadingInTime(float seconds)
    {
        duration = seconds;
        timeLeft = seconds;
    }
}

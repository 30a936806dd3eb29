using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The special action's cooldown: currentFill is set to the cooldown when the action is used and
/// counts down with game time; the image's fill shows what is left.
/// </summary>
public class SPecialActionCDUI : MonoBehaviour
{
    public float currentFill;

    private float fullFill;

    private float lastFill;

    void Update()
    {
        if (currentFill > lastFill)
        {
            fullFill = currentFill;
        }
        currentFill = Mathf.Max(0, currentFill - Time.deltaTime);
        lastFill = currentFill;
        GetComponent<Image>().fillAmount = fullFill > 0 ? currentFill / fullFill : 0;
    }
}

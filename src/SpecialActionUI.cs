using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The special action's icon: shown only while the player has a special action, with the sprite of
/// the bound skill.
/// </summary>
public class SpecialActionUI : MonoBehaviour
{
    public bool playerHasSpecialAction;

    public Sprite[] sprites;

    void Update()
    {
        GetComponent<Image>().enabled = playerHasSpecialAction;
    }

    public void SetSprite(int index)
    {
        GetComponent<Image>().sprite = sprites[index];
    }
}

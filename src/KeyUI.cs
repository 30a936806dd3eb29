/*
 * Shows whether the player holds a key by tinting this object's Image gray or white every frame;
 * GetKey and UsedKey only set the flag that Update reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyUI : MonoBehaviour
{
    Image image;
    public bool playerHasKey;

    private void Start()
    {
    }

    private void Update()
    {
        if (playerHasKey == false)
        {
            gameObject.GetComponent<Image>().color = Color.gray;
        }
        else if (playerHasKey == true)
        {
            gameObject.GetComponent<Image>().color = Color.white;
        }
    }

    public void GetKey()
    {
        playerHasKey = true;
    }

    public void UsedKey()
    {
        playerHasKey = false;
    }


}

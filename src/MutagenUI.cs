/*
 * Drives one HUD mutagen slot, whose slot number is numberOfMutagen counted from 1. The image
 * starts gray. Each frame, once at least that many mutagens are active, it takes a sprite and tint
 * from that mutagen's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MutagenUI : MonoBehaviour
{
    public GameManager gameManager;

    public Sprite[] sprites;

    public int numberOfMutagen;

    private Image image;
    void Start()
    {
        gameObject.GetComponent<Image>().enabled = true;
        image = gameObject.GetComponent<Image>();
        image.color = Color.gray;
    }

    void Update()
    {
        if(gameManager.mutagenScript.NumberofActiveMutagens >= numberOfMutagen)
        {
            // Slot 3 reads the mutagen at index 2. A name matching none of the three branches
            // leaves the last sprite and color in place.
            if (gameManager.mutagenScript.GetMutagen(numberOfMutagen - 1).MutagenName == "Blue Mutagen")
            {
                gameObject.GetComponent<Image>().sprite = sprites[0];
                image.color = Color.blue;
            }
            else if (gameManager.mutagenScript.GetMutagen(numberOfMutagen - 1).MutagenName == "Red Mutagen")
            {
                gameObject.GetComponent<Image>().sprite = sprites[1];
                image.color = Color.red;
            }
            else if (gameManager.mutagenScript.GetMutagen(numberOfMutagen - 1).MutagenName == "Green Mutagen")
            {
                gameObject.GetComponent<Image>().sprite = sprites[2];
                image.color = Color.green;
            }
        }
    }
}

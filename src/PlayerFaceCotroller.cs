/*
 * Picks the HUD face sprite from the player's health fraction. Sprites load from Resources in
 * Awake and index 0 shows at Start. Each frame, full health shows 1, under 76% shows 2, under 51%
 * shows 3 and under 25% shows 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerFaceCotroller : MonoBehaviour
{
    public Player player;
    public GameObject face;
    public Sprite[] faceSprites;

    public Image myImage;

    private void Awake()
    {
        faceSprites = Resources.LoadAll<Sprite>("Sprites/UI/playerFace");
    }

    private void Start()
    {
        myImage.GetComponent<Image>().sprite = faceSprites[0];
    }

    private void Update()
    {
        // The checks run in order and a later match wins: with max 100, 50.5 matches both bands
        // and ends on index 3. Values such as 80 or exactly 25 match nothing and keep the previous
        // sprite.
        if(player.health.MyCurrentValue == player.health.MyMaxValue)
        {
            myImage.GetComponent<Image>().sprite = faceSprites[1];
        }

        if (player.health.MyCurrentValue < player.health.MyMaxValue * 0.76f && player.health.MyCurrentValue > player.health.MyMaxValue * 0.50f)
        {
            myImage.GetComponent<Image>().sprite = faceSprites[2];
        }

        if (player.health.MyCurrentValue < player.health.MyMaxValue * 0.51f && player.health.MyCurrentValue > player.health.MyMaxValue * 0.25f)
        {
            myImage.GetComponent<Image>().sprite = faceSprites[3];
        }

        if (player.health.MyCurrentValue < player.health.MyMaxValue * 0.25f)
        {
            myImage.GetComponent<Image>().sprite = faceSprites[4];
        }
    }
}

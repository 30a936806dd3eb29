/*
 * Shows the coin count stored in PlayerPrefs under "Coins" as "x N", with "x 0" when no value is
 * stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsUI : MonoBehaviour
{
    public Text coinsNumber;
	
    void Start()
    {
        if (PlayerPrefs.HasKey("Coins"))
        {
            coinsNumber.text = "x " + PlayerPrefs.GetInt("Coins").ToString();
        }
        else
        {
            coinsNumber.text = "x 0";
        } 
    }

    /// <summary>
    /// Call after the stored count changes; a missing key reads as 0.
    /// </summary>
    public void PrintNewCoinsValue()
    {
        coinsNumber.text = "x " + PlayerPrefs.GetInt("Coins").ToString();
    }
}

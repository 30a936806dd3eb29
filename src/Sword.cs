using UnityEngine;

/// <summary>
/// The player's spinning sword; enemies lose dmg once each time it enters them.
/// </summary>
public class Sword : MonoBehaviour
{
    public int dmg;
}

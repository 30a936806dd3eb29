/*
 * Follows the player's x and y plus offset after movement, holding z at offset.z.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour
{
    public Transform player;
    public Vector3 offset;

    void LateUpdate()
    {
        transform.position = new Vector3(player.transform.position.x + offset.x, player.transform.position.y + offset.y, offset.z);
    }
}

/*
 * Keeps the camera at the player's x and y plus offset, with z fixed at offset.z.
 */
using UnityEngine;

public class CameraFollowing : MonoBehaviour
{
    public Player player;
    public Vector3 offset;
    
    void Update()
    {
        transform.position = new Vector3(player.transform.position.x + offset.x, player.transform.position.y + offset.y, offset.z);
    }
}

using UnityEngine;

/// <summary>
/// A level builder that GameManager calls once in Awake to lay out its scene.
/// </summary>
public abstract class AbstractBoard : MonoBehaviour
{
    public abstract void SetupScene();
}

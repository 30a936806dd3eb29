using UnityEngine;

/// <summary>
/// The key colours, in the order of Collision's colorKeys icons.
/// </summary>
public enum ColorKeys { Blue, Green, Orange, Yellow }

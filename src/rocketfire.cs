using UnityEngine;

/// <summary>
/// Fires the player's rockets; switched off when the level is failed.
/// </summary>
public class rocketfire : MonoBehaviour
{
}

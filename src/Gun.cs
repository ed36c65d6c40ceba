using UnityEngine;

/// <summary>
/// The player's gun; switched off when the level is failed.
/// </summary>
public class Gun : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Drives the player's car; switched off when the level is failed.
/// </summary>
public class CARCONTROLL : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Camera that follows the car; switched off when the level is failed.
/// </summary>
public class smthfollow : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Main menu; holds the build index that the loading screen loads next.
/// </summary>
public class MainM : MonoBehaviour
{
	public static int loadscenenum;
}

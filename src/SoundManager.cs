using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the audio source and fire clip for other scripts to use.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource source;
    public  AudioClip firesound;
    
    // Use this for initialization
    void Start () {
		
    }
	
    // Update is called once per frame
    void Update () {
		
    }
}

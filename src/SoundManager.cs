/*
 * Keeps a single audio object alive across scene loads. It plays the button sound through the
 * second audio source and the jump sound through the third.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource audioSource_1;
    public AudioSource audioSource_2;
    public AudioSource audioSource_3;
    public static SoundManager instance;

    private void Awake()
    {
        // The first instance survives scene loads. Any later copy destroys itself, so instance
        // keeps pointing at the first one.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Sound_Button()
    {
        audioSource_2.Play();
    }

    public void Sound_Jump()
    {
        audioSource_3.Play();
    }
}

/*
 * Holds an array of audio clips and has no behaviour of its own.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] sounds;
}

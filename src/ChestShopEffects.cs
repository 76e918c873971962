/*
 * Plays either assigned clip as a one-shot on the required AudioSource, which Start caches, and
 * one-shots overlap rather than replace each other.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ChestShopEffects : MonoBehaviour
{
    public AudioClip woosh;
    public AudioClip openChest;

    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayWoosh()
    {
        audioSource.PlayOneShot(woosh);
    }

    public void PlayOpenChest()
    {
        audioSource.PlayOneShot(openChest);
    }
}

/*
 * Exposes a shared component that plays one-shot clips through the AudioSource on its own game
 * object.
 */
using UnityEngine;
using UnityEngine.AI;

public class AudioManager : MonoBehaviour
{
    public static AudioManager audioManager;
    public AudioSource source;
    NavMeshAgent agent;
    NavMeshPath path;

    private void Awake()
    {
        // Only the first instance to wake becomes the shared reference; later ones leave it
        // unchanged.
        if (audioManager == null)
            audioManager = this;
    }
    private void Start()
    {
        // Replaces any Inspector-assigned source with this object's own AudioSource.
        source = this.GetComponent<AudioSource>();

    }
    public void PlaySound(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }


}

/*
 * Each time the object is enabled, sets the Animator integer "Index" to AnimationIndex.
 */
using UnityEngine;

public class SittingKids : MonoBehaviour
{
    public int AnimationIndex = 0;

    private void OnEnable()
    {
        GetComponent<Animator>().SetInteger("Index", AnimationIndex);
    }

}

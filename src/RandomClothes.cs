/*
 * Gives the material at matInd on the first child SkinnedMeshRenderer a random main texture and a
 * random emission map. The two draws are independent, so they can differ.
 */
using System;
using UnityEngine;

public class RandomClothes : MonoBehaviour
{
    public int matInd;
    public Texture[] textures;

    void Start ()
    {
        GetComponentInChildren<SkinnedMeshRenderer>().materials[matInd].SetTexture("_MainTex", textures[UnityEngine.Random.Range(0,textures.Length)]);
        GetComponentInChildren<SkinnedMeshRenderer>().materials[matInd].SetTexture("_EmissionMap", textures[UnityEngine.Random.Range(0,textures.Length)]);
    }
}

using UnityEngine;
using ConsoliBase;
/// <summary>
/// Hides the ConsoliAds banner when this scene object starts.
/// </summary>
public class OffBanner : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       ConsoliAds.Instance.HideBanner();     
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens the web page whose name matches the clicked link in the TextPic text on this object.
/// </summary>
public class HrefManager : MonoBehaviour
{
    public List<HyperLinkDetails> hyperLinkDetails = new List<HyperLinkDetails>();

    // On every enable we add the call back for the click event, as OnDisable removes it
    void OnEnable()
    {
        gameObject.GetComponent<UnityEngine.UI.Extensions.TextPic>().onHrefClick.AddListener(OnHrefClick);
    }

    private void OnDisable()
    {
        gameObject.GetComponent<UnityEngine.UI.Extensions.TextPic>().onHrefClick.RemoveListener(OnHrefClick);
    }

    // C# event with string parameter
    private void OnHrefClick(string hrefName)
    {
        Debug.Log("Click on the " + hrefName);

        for (int i = 0; i < hyperLinkDetails.Count; i++)
        {
            // Only the first entry with a matching name opens. An unmatched name only gets logged.
            if (hyperLinkDetails[i].hyperlinkName == hrefName)
            {
                Application.OpenURL(hyperLinkDetails[i].hyperlinkURL);
                break;
            }
        }
    }
}


[System.Serializable]
public class HyperLinkDetails
{
    public string hyperlinkName;
    public string hyperlinkURL;
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialogue line on screen; the latest instance is the static reference.
/// </summary>
public class Dialogue : MonoBehaviour
{
    public static Dialogue DLG;

    void Awake()
    {
        DLG = this;
    }

    public void UpdateDlg(string dlg)
    {
        GetComponent<Text>().text = dlg;
    }
}

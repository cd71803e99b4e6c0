using UnityEngine;
using UnityEngine.UI;

public class UIGameController : MonoBehaviour
{
	public Text EngineForceView;
    public static UIGameController runtime;

    void Awake()
    {
        // Static access point. If there are several instances, the last one to awake wins.
        runtime = this;
    }
    // Update is called once per frame
    void Update()
    {       
    }
}

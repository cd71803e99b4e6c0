/*
 * Shows every listed object when any collider enters, and hides them all when any collider leaves.
 * There is no tag filter, so the first exit hides them even if another collider is still inside.
 */
using UnityEngine;

public class TriggerOnOff : MonoBehaviour
{
    public GameObject[] objects;


    private void OnTriggerEnter(Collider collider)
    {
        for(var i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(true);
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        for (var i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(false);
        }
    }
}

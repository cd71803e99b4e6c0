using UnityEngine;

/// <summary>
/// The assignment is given when the player reaches this trigger.
/// </summary>
public class GiveAssignment : MonoBehaviour
{
    public bool AssignmentGiven;

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            AssignmentGiven = true;
        }
    }
}

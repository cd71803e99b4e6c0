/*
 * Seats the player when the Player tag enters the trigger. It turns off physics, the collider and
 * both third-person scripts, and snaps the player to this object's pose. It then calls
 * SittingDown, hides the particles and, after 2.58 s, slides the player toward sittingPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class SittingCollider : MonoBehaviour
{
    public Transform sittingPosition;
    public GameObject PositionParticles;

    private Transform curTrans;

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            collider.GetComponent<Rigidbody>().isKinematic = true;
            // With the player's collider off, the trigger cannot fire again for it.
            collider.enabled = false;
            collider.GetComponent<ThirdPersonUserControl>().enabled = false;
            collider.GetComponent<ThirdPersonCharacter>().enabled = false;
            collider.transform.position = transform.position;
            collider.transform.rotation = transform.rotation;
            collider.GetComponent<ThirdPersonCharacter>().SittingDown();
            curTrans = collider.transform;
            PositionParticles.SetActive(false);
            StartCoroutine(PositionSetting());
        }
    }

    IEnumerator PositionSetting()
    {
        yield return new WaitForSeconds(2.58f);
        while (Vector3.Distance(curTrans.position, sittingPosition.position) > 0.1f)
        {
            // The step is capped at Time.deltaTime, so the slide moves at 1 unit per second. For
            // example, 0.5 units takes about half a second and ends within 0.1.
            curTrans.position = Vector3.MoveTowards(curTrans.position,sittingPosition.position,Time.deltaTime);
            yield return null;
            Debug.Log("Sit");
        }
    }
}

/*
 * Marks one step of the level route. When LevelManager enables it, it posts its dialogue. When the
 * player enters, it hides the particles and the direction arrow, fires its persistent event and
 * records firstTriggered. For sitting points, it locks the player's physics and controls, switches
 * to the class camera and plays the sit animation. It then slides the player onto the seat and
 * sets isSeated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class PositioningEventTrigger : MonoBehaviour
{
    public GameObject PositionParticles;

    public bool firstTriggered;
    [Space(10)]
    public bool TaskWithoutSitting;
    [Space(10)]
    [Header("Sitting Data")]
    public bool Sit;
    public Transform sittingPosition;
    public Transform camPosition;
    public Transform camTarget;
    public bool isSeated;
    public int taskIndex;
    Transform curTrans;
    [Space(10)]
    [Header("Dialogue")]
    public string Dlg;

    public UnityEvent OnReaching_Triger;

    private void OnEnable() {
        Dialogue.DLG.UpdateDlg(Dlg);
    }

    private void OnTriggerEnter(Collider collider){
        if(collider.CompareTag("Player")){  
            PositionParticles.SetActive(false);
            DirectionArrow.arrow.gameObject.SetActive(false);
            // GetPersistentEventCount counts only listeners set in the Inspector, so listeners
            // added from code alone do not trigger the Invoke.
            if(OnReaching_Triger.GetPersistentEventCount() > 0 ){
                OnReaching_Triger.Invoke();
            }
            if(Sit){
                MakeSit(collider);
            }
            firstTriggered = true;
            // Disabling this point's collider makes the trigger fire once.
            GetComponent<Collider>().enabled = false;
        }
    }

     void MakeSit(Collider collider){
            // The player's body is made kinematic and its collider and control scripts are
            // switched off, so the script can place it directly.
            collider.GetComponent<Rigidbody>().isKinematic = true;
            collider.enabled = false; 
            collider.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().enabled = false;
            collider.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().enabled = false;
            Manager.manager.ShiftToClassCam(camTarget,camPosition);
            collider.transform.position = transform.position;
            collider.transform.rotation = transform.rotation;
            collider.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().SittingDown();
            curTrans = collider.transform;
            StartCoroutine(PositionSetting()); 
    }

    IEnumerator PositionSetting(){
        // The 2.58-second wait comes before the slide starts. The slide runs at one unit per
        // second, so a seat half a unit away is reached in about 0.4 seconds.
        yield return new WaitForSeconds(2.58f);
        while(Vector3.Distance(curTrans.position,sittingPosition.position) > 0.1f){
            curTrans.position = Vector3.MoveTowards(curTrans.position,sittingPosition.position,Time.deltaTime);
            yield return null;
        }
        isSeated = true;
    }
}

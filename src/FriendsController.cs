/*
 * Drives a NavMeshAgent friend in the freeze-tag game. After StartPlayingGame, the friend
 * repeatedly follows its target transform, looking at the catcher while it waits, and running once
 * the target moves away. A Grab trigger freezes the friend by stopping every coroutine and the
 * animator and by setting Frozen, which FreezeTagGame counts. GameEnded restores the animator for
 * the ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class FriendsController : MonoBehaviour
{
    public Transform target;
    [HideInInspector]
    public Transform catcher;
    NavMeshAgent myNav;
    public float maxSpeed;
    public bool GameStarted;
    public Sprite MrFreezeSprite;
    public GameObject MrFreeze;
    public bool Frozen;
    public Transform GameEndingPositions;
    public Vector3 leftPosition;
    Animator anim;
    void Start()
    {
        myNav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        // The catcher is the player character chosen by Manager's CharacterIndex.
        catcher = Manager.manager.Characters[Manager.manager.CharacterIndex];
    }

    IEnumerator UpdateRoutine(){
        while(true){
            // While the agent is within stopping distance, it re-targets and faces the catcher
            // once per second.
            while(myNav.remainingDistance < myNav.stoppingDistance ){
            myNav.SetDestination(target.position);
            transform.LookAt(catcher);
            yield return new WaitForSeconds(1.0f);
        }

        // The friend stays idle until the target is more than one unit away, then runs after it.
        yield return new WaitUntil(()=>Vector3.Distance(transform.position,target.position) > 1.0f);
        yield return StartCoroutine(Run());
        }
        
    }

    IEnumerator Run(){
        while(myNav.remainingDistance > myNav.stoppingDistance){
            myNav.SetDestination(target.position);
            anim.SetBool("Run",true);
            // Eases speed toward maxSpeed each frame: at 60 fps the factor is about 0.033, so with
            // maxSpeed 6 the first frame from rest gives about 0.2.
            myNav.speed = Mathf.Lerp(myNav.speed,maxSpeed,2.0f * Time.deltaTime);
            yield return null;
        }
        anim.SetBool("Run",false);
        // On arrival the run animation stops and speed is zeroed so the agent holds still.
        myNav.speed = 0;
    }

    IEnumerator Walk(){
      while(myNav.remainingDistance > myNav.stoppingDistance){
            Debug.Log("ttt");
            myNav.SetDestination(target.position);
            anim.SetBool("Walk",true);
            // The same easing as Run, but toward a walking speed of 1.
            myNav.speed = Mathf.Lerp(myNav.speed,1.0f,2.0f * Time.deltaTime);
            yield return null;
        }
        anim.SetBool("Walk",false);
        myNav.speed = 0;
    }

    public void StartPlayingGame(){
        target.gameObject.SetActive(true);
        MrFreeze.SetActive(true);
        anim.SetBool("InGame",true);
        StartCoroutine(UpdateRoutine());
    }

   
    private void OnTriggerEnter(Collider collider){
        if(collider.CompareTag("Grab")){
            // Stopping all coroutines ends UpdateRoutine and Run, so the friend no longer follows
            // its target. Disabling the animator holds its current pose.
            StopAllCoroutines();
            myNav.speed = 0;
            anim.enabled = false;
            Frozen = true;
            MrFreeze.GetComponent<SpriteRenderer>().sprite = MrFreezeSprite;
            MrFreeze.GetComponent<SpriteRenderer>().color = Color.white;
            MrFreeze.SetActive(true);
            // Records where the friend was frozen.
            leftPosition = transform.position;
           
            
        }
    }

    public void GameEnded(){
        anim.SetBool("Idle",true);
        anim.SetBool("Run",false);
        anim.SetBool("InGame",false);
        // Re-enables the animator that freezing disabled, so the idle state can play.
        anim.enabled = true;
        MrFreeze.SetActive(false);
    }

    IEnumerator GameEndBehaviour(){
        anim.enabled = true;
        MrFreeze.SetActive(false);
        // The target's own agent is disabled so its position can be set directly.
        target.GetComponent<NavMeshAgent>().enabled = false;
        StartCoroutine(Walk());
        while(true){
            target.position = GameEndingPositions.position;
            yield return StartCoroutine(Walk());
        }
    }
    
}

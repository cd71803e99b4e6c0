/*
 * Runs a bus-stop cutscene when a collider tagged Bus enters this trigger. The bus's splineMove is
 * slowed to a stop and the door opens. Kids and the chosen player character appear in turn, then
 * the door closes. The bus speeds back up to its saved speed. A fade-in then calls EndCutScene,
 * which hands over to Manager and fades out.
 */
using SWS;
using UnityEngine;

public class StopBus : MonoBehaviour {

    public float stopRate;
    public float Stop;
    public Animator BusGateAnim;
    public GameObject PlayerBoy, PlayerGirl;
    public Transform OrgPlayerBoy, OrgPlayerGirl;
    public GameObject CutScene;
    public GameObject canvas;
    public GameObject[] kids;
    public TweenRotation[] GatesClose;
    Transform enteringObject;
    splineMove busSpline;
    float busSpeed;
    public AudioClip DoorSound;
    public AudioSource HootingSound;
    
    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Bus"))
        {
            enteringObject = collider.transform;

            busSpline = enteringObject.GetComponent<splineMove>();
            // The speed is saved so the bus can return to it after the stop.
            busSpeed = busSpline.speed;

            if (collider.CompareTag("Bus"))
            {
                StartCoroutine("PickUpPassenger");
            }
        }
    }

    System.Collections.IEnumerator PickUpPassenger()
    {
        
        // Speed drops by stopRate per second. The last step can go below zero, which is why speed
        // is set to exactly 0 afterwards.
        while (busSpline.speed > 0)
        {
            //Bus Speed Control
            busSpline.ChangeSpeed(busSpline.speed - (stopRate * Time.deltaTime));
            yield return null;
        }

        busSpline.ChangeSpeed(0);
        yield return new WaitForSeconds(1f);

        BusGateAnim.enabled = true;
        Debug.Log("DoorSound");
        AudioManager.audioManager.PlaySound(DoorSound);
        yield return new WaitForSeconds(2f);

        HootingSound.Play();
        //kids come one by one with sound volume and player boy or girl
        for(var i=0; i<kids.Length; i++)
        {
            kids[i].SetActive(true);
            // Volume rises with each kid. With 4 kids it is 0, 0.25, 0.5 and 0.75, so it never
            // reaches 1.
            HootingSound.volume = i*(1.0f/kids.Length);
            yield return new WaitForSeconds(0.6f);
        }

        // A missing key reads as 0, so the boy is the default.
        if (PlayerPrefs.GetInt("SelectedCharacter") == 0)
        {
            PlayerBoy.SetActive(true);
        }
        else
        {
            PlayerGirl.SetActive(true);
        }
        yield return new WaitForSeconds(3f);
        BusGateAnim.SetBool("Close", true);
        AudioManager.audioManager.PlaySound(DoorSound);
        yield return new WaitForSeconds(2f);

        //opposite working of door mechanism

        while (busSpline.speed < busSpeed)
        {
            // Speed rises by a fixed 0.05 each frame, so the time to regain speed depends on frame
            // rate.
            busSpline.ChangeSpeed(busSpline.speed + 0.05f);
            yield return null;
        }

        GatesClose[0].ResetToBeginning();
        GatesClose[0].PlayForward();
        GatesClose[1].ResetToBeginning();
        GatesClose[1].PlayForward();

        Fade.OnFadedIn += EndCutScene;
        Fade.Do.FadeIn(5.0f);

    }

    public void EndCutScene()
    {
        // Unsubscribing first stops this handler from running again on later fade-ins.
        Fade.OnFadedIn -= EndCutScene;
        Manager.manager.EndStarterCutScene();
        Fade.Do.FadeOut(5.0f);
    }
}

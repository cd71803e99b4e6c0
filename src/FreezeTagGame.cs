/*
 * Runs the freeze-tag mini game. CallStartGame starts a sequence that swaps the main camera to a
 * rotating view, fades an overlay in, and starts every FriendsController. It then fades out,
 * restores the orbit camera, shows the freeze button and registers itself with LevelManager. One
 * counting coroutine per player increments numOfPlayersFrozen when that player is frozen. A
 * checker waits for the count to reach the player total, ends the game and raises
 * AllPlayersCaught, which LevelManager polls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DoozyUI;
using UnityStandardAssets.Characters.ThirdPerson;
using TMPro;

public class FreezeTagGame : MonoBehaviour
{
    public FriendsController[] allPlayers;
  
    public Image FadeImg;
    public static bool GameStarted;
    public PositioningEventTrigger startingPosition;
    public int numOfPlayersFrozen;
    public bool AllPlayersCaught;
    public static bool ab;

    // Start is called before the first frame update
    void Start()
    {
        // The static ab flag is true from the start of FadeIn until FadeOut finishes.
        ab = false;
    }

    public void CallStartGame(){
        StartCoroutine(StartGame());
    }

   
    IEnumerator StartGame(){
      Transform mainCam = Camera.main.transform;
      // The rotate effect circles this object's transform while the orbit camera is off.
      mainCam.GetComponent<RotateCamEffect>().target = transform;
      mainCam.GetComponent<ThirdPersonOrbitCamBasic>().enabled = false;
      mainCam.GetComponent<RotateCamEffect>().enabled = true;
        yield return StartCoroutine(FadeIn());
        GameStarted = true;
        // Each player gets its own counter coroutine, so each one adds to the count once when its
        // Frozen flag first becomes true.
        for(int i = 0 ; i < allPlayers.Length ; i++){
            allPlayers[i].StartPlayingGame();
            StartCoroutine(FrozenPlayersCounter(allPlayers[i]));
        }
        yield return StartCoroutine(FadeOut());
        mainCam.GetComponent<RotateCamEffect>().enabled = false;
        mainCam.GetComponent<ThirdPersonOrbitCamBasic>().enabled = true;
        StartCoroutine(CheckWhenAllPlayersCaught());
        Dialogue.DLG.UpdateDlg("Its Your Turn. Freeze All Your Friend.");
        Manager.manager.freezeBtn.SetActive(true);
        // LevelManager waits for this field to be set before it polls AllPlayersCaught, so this
        // line must stay in the start sequence.
        LevelManager.levelManager.freezeGame = this;
    }

     IEnumerator FrozenPlayersCounter(FriendsController Player){
        yield return new WaitUntil(()=>Player.Frozen == true);
        numOfPlayersFrozen ++;
    }

    IEnumerator CheckWhenAllPlayersCaught(){
        // With an empty player array the count already equals zero, so the game ends after only
        // the fixed delays.
        yield return new WaitUntil(()=>numOfPlayersFrozen == allPlayers.Length);
        yield return new WaitForSeconds(1.0f);
        for(int i = 0 ; i < allPlayers.Length ; i++){
            allPlayers[i].GameEnded();
        }
         Manager.manager.freezeBtn.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        GoodGame.goodGame.ShowGoodGame(2.0f);
        yield return new WaitForSeconds(2.0f);
        AllPlayersCaught = true;
    }
    
    IEnumerator FadeIn(){
        ab = true;
      FadeImg.gameObject.SetActive(true);
       Color newColor = FadeImg.color;
       // Alpha rises 0.005 per frame, so a fade from 0 to 0.8 takes about 160 frames and its
       // duration depends on frame rate.
       while(FadeImg.color.a < 0.8f){      
        newColor.a += 0.005f;
        FadeImg.color = newColor;
        yield return null; 
       }
    }
    
    IEnumerator FadeOut(){
      Color newColor = FadeImg.color;
       // Alpha falls 0.0025 per frame, so a fade from 0.8 takes about 320 frames before the
       // overlay is hidden.
       while(FadeImg.color.a > 0f){      
        newColor.a -= 0.0025f;
        FadeImg.color = newColor;
        yield return null; 
       }
      FadeImg.gameObject.SetActive(false);
      ab = false;
    }
    

}

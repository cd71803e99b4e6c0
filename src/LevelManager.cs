/*
 * Steps the player through the level's ordered PositioningEventTrigger points. Each point is
 * activated in turn and the direction arrow aims at it. The manager then waits for the point's
 * task (seated or not) and for the point to be reached before moving on. Sub-games such as the
 * quiz, puzzle, lunch, freeze tag, pickup, assignment and sports hall are started here or polled
 * through their completion flags. After the last point it reports level completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DoozyUI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using TMPro;

    public class LevelManager : MonoBehaviour
    {
        public static LevelManager levelManager;
        public PositioningEventTrigger[] ProgressingPositions;
        public int index;
        public QuizStarter Quiz;
        public FreezeTagGame freezeGame;
        public Puzzle puzzle;
        public Lunch lunch;
        public GiveAssignment assignment;
        public PickAble pickableObject;
        public PlayInSportsHall SportHallPlay;

      void Awake(){
         // Only the first instance becomes the static levelManager.
         if(levelManager == null){
          levelManager = this;
         }
      }

    void Start()
    {          
         for(int i = 0 ; i < ProgressingPositions.Length ; i++){
            // All points start inactive, so only the current one shows and reacts.
            ProgressingPositions[i].gameObject.SetActive(false);
         }
         index = 0;
         StartCoroutine(ProgressPositionUpdate());
    }

    IEnumerator ProgressPositionUpdate(){

       // An empty array skips the loop and completes the level at once.
       while (index != ProgressingPositions.Length)
       {
         // Activating the point runs its OnEnable, which posts its dialogue.
         ProgressingPositions[index].gameObject.SetActive(true);
         DirectionArrow.arrow.target = ProgressingPositions[index].transform;
         DirectionArrow.arrow.gameObject.SetActive(true);
         
         // Sit is checked first, so a point marked both Sit and TaskWithoutSitting takes only the
         // sitting path.
         if(ProgressingPositions[index].Sit){
            yield return StartCoroutine(SittingActionCheck(ProgressingPositions[index]));
         }else if(ProgressingPositions[index].TaskWithoutSitting){
            yield return StartCoroutine(WaitForTaskToFinish(ProgressingPositions[index]));
         }
       
        // Sitting points set firstTriggered before they can become seated, so for them this wait
        // passes immediately.
        yield return new WaitUntil(()=>ProgressingPositions[index].firstTriggered == true);
        index ++;
        } 
 
        Chutiiiii();
    }

    public void Chutiiiii(){
      Debug.Log("AllDone");
      // Asks Manager to complete the level with a 4-second argument.
      Manager.manager.LevelComplete(4f);
    }

    IEnumerator SittingActionCheck(PositioningEventTrigger sittingTrigger){
          // isSeated is set by the point's PositionSetting once the player has slid onto the seat.
          yield return new WaitUntil(()=>sittingTrigger.isSeated == true);

          // A taskIndex with no matching case returns as soon as the player is seated.
          switch(sittingTrigger.taskIndex){
          
            case 1:
              Quiz.StartQuiz();
              yield return new WaitUntil(()=>Quiz.Quiz.Quizecompleted == true);
              Manager.manager.BellSoundPlay();
              yield return new WaitForSeconds(1.0f);
              Manager.manager.Characters[Manager.manager.CharacterIndex].GetComponent<ThirdPersonCharacter>().Standing();
            break;

            case 3:
              // The puzzle coroutine runs on the puzzle's own MonoBehaviour, so it is tied to that
              // object rather than this manager.
              puzzle.StartCoroutine(puzzle.StartPuzzle());
              yield return new WaitUntil(()=>puzzle.PuzzleCompleted == true);
              yield return new WaitForSeconds(1.0f);
              Manager.manager.BellSoundPlay();
              yield return new WaitForSeconds(1.0f);
              Manager.manager.Characters[Manager.manager.CharacterIndex].GetComponent<ThirdPersonCharacter>().Standing();
              // Hands the camera back from the class view to the orbit camera and restores player
              // controls.
              Camera.main.GetComponent<ClassCameraController>().enabled = false;
              Camera.main.GetComponent<ThirdPersonOrbitCamBasic>().enabled = true;
              Manager.manager.OnControls();
            break;
            
            case 4:
            // The lunch object is activated first because Unity cannot start a coroutine on an
            // inactive object.
            lunch.gameObject.SetActive(true);
              lunch.StartCoroutine(lunch.StartLunch());
              yield return new WaitUntil(()=>lunch.LunchCompleted == true);
              lunch.gameObject.SetActive(false);
              Manager.manager.Characters[Manager.manager.CharacterIndex].GetComponent<ThirdPersonCharacter>().Standing();
              Camera.main.GetComponent<ClassCameraController>().enabled = false;
              Camera.main.GetComponent<ThirdPersonOrbitCamBasic>().enabled = true;
              Manager.manager.OnControls();
            break;

          }
    }
    IEnumerator WaitForTaskToFinish(PositioningEventTrigger sittingTrigger){
        // Any other taskIndex returns at once, so only reaching the point is required.
        switch(sittingTrigger.taskIndex){
          case 6:  
               yield return new WaitUntil(()=>pickableObject.picked == true);
          break;

          case 2:
               // freezeGame is assigned by FreezeTagGame at the end of its start sequence, so
               // polling it before then would fail.
               yield return new WaitUntil(()=>freezeGame != null);
               yield return new WaitUntil(()=>freezeGame.AllPlayersCaught == true);
               Manager.manager.BellSoundPlay();
               yield return new WaitForSeconds(1.0f);
          break;

          case 5:
               yield return new WaitUntil(()=>assignment.AssignmentGiven == true);
          break;

          case 7:
              // display lets PlayInSportsHall show its dialogue on entry only while this task is
              // active.
              SportHallPlay.display = true;
              yield return new WaitUntil(()=>SportHallPlay.Played == true);
              SportHallPlay.display = false;
              Manager.manager.BellSoundPlay();
              yield return new WaitForSeconds(1.0f);
          break;
        }
    }
    }

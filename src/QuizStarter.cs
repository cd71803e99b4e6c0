/*
 * Sequences the blackboard quiz. It points the class camera at the board, shows the quiz screen 2
 * s later and waits for Quizecompleted. It then hides the screen, waits 2 s and hands the camera
 * from ClassCameraController to ThirdPersonOrbitCamBasic on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuizStarter : MonoBehaviour
{
    public Transform blackBoardTarget;
    public Transform blackBoardCamPosition;
    public ClassCameraController CCamCont;
    public GameObject QuizScreen;

    public NamePictureQuiz Quiz;

    public void StartQuiz()
    {
        CCamCont.Target = blackBoardTarget;
        CCamCont.Position = blackBoardCamPosition;

        // If the screen has no NamePictureQuiz, Quiz keeps whatever was assigned in the inspector.
        if (QuizScreen.GetComponent<NamePictureQuiz>())
        {
            Quiz = QuizScreen.GetComponent<NamePictureQuiz>();
        }

        Invoke("TurnOnQuizScreen", 2.0f);
    }

    public void TurnOnQuizScreen()
    {
        QuizScreen.SetActive(true);
        StartCoroutine(WaitUntilQuizComplete());
    }
   
    IEnumerator WaitUntilQuizComplete() 
    {
        yield return new WaitUntil(()=> Quiz.Quizecompleted);
        QuizScreen.SetActive(false);
        yield return new WaitForSeconds(2.0f);
        CCamCont.enabled = false;
        CCamCont.GetComponent<ThirdPersonOrbitCamBasic>().enabled = true;
    }

}

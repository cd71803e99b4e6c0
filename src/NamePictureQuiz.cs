/*
 * Runs a picture-naming quiz. Start launches one coroutine per UI slot; each waits until its slot
 * is free, draws a random unasked question, shows its picture and counts it as asked. A watcher
 * coroutine waits until TotalNumQuestion questions have been handed out and stops the slot
 * coroutines. It then checks every three seconds whether TotalNumQuestion questions are marked
 * answered; when they are, it sets Quizecompleted and calls Manager.manager.OnControls. Hints draw
 * on a counter, one per press, and a completed rewarded video sets that counter to 2.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class NamePictureQuiz : MonoBehaviour
{
    public int TotalNumQuestion;
    public bool setNative = false;
    public PictureNameQuestion[] AllQuestions;
    public QuizUIElements[] Elements;
    public int NumQuestionAsked = 0;

    public int NumOfHints;
    public Text hintCountTxt;

    public Coroutine[] coroutines;

    public bool Quizecompleted;

    [Header("Rewarded Video")]
    public GameObject hintBtn;
    public GameObject videoBtn;

    private void Start()
    {
        // Indexed like Elements, so entry i is the loop feeding slot i and the watcher can stop
        // each one.
        coroutines = new Coroutine[Elements.Length];
        for(int i = 0; i < coroutines.Length; i++)
        {
            coroutines[i] = StartCoroutine(AssignValuesToElement(Elements[i]));
        }
        StartCoroutine(StoperCoroutines());

        if (NumOfHints > 0)
        {
            hintBtn.SetActive(true);
            videoBtn.SetActive(false);
        }
        else
        {
            hintBtn.SetActive(false);
            videoBtn.SetActive(true);
        }
        hintCountTxt.text = NumOfHints.ToString();
    }

    IEnumerator StoperCoroutines()
    {
        // Stopping here ends slot loops that are still parked in their WaitUntil for a free slot,
        // since those would not reach their own while check again.
        yield return new WaitUntil(()=> TotalNumQuestion == NumQuestionAsked); 

        foreach (var item in coroutines)
        {
            StopCoroutine(item);
        }

        while (!Quizecompleted)
        {
            int AnswerCount = 0;

            // Counts Status across all questions, not just the asked ones, and completion needs
            // exactly TotalNumQuestion of them.
            for(int i = 0; i < AllQuestions.Length; i++)
            {
                if (AllQuestions[i].Status)
                    AnswerCount++;
            }

            if (AnswerCount == TotalNumQuestion)
            {
                Quizecompleted = true;
                Manager.manager.OnControls();
                break;
            }
            // Polls every 3 s, so completion can lag the last correct answer by up to that long.
            yield return new WaitForSeconds(3f);
        }
    }

    IEnumerator AssignValuesToElement(QuizUIElements curElement)
    {
        while(NumQuestionAsked < TotalNumQuestion)
        {
            // A slot stays busy while Assigned is true; CheckAnswer clears it after a correct
            // answer, which lets this loop hand out the next question.
            yield return new WaitUntil(() => !curElement.Assigned);
            int ind;
            // Redraws until it hits an unasked question, so AllQuestions must hold at least
            // TotalNumQuestion entries or this loop finds nothing to pick.
            do
            {
                ind = UnityEngine.Random.Range(0, AllQuestions.Length);
            }
            while (AllQuestions[ind].Asked);
            curElement.curQuestion = AllQuestions[ind];
            curElement.AssignValuesToCurQuestion();
            if (setNative)
            {
                curElement.SetImageToNative();
            }
            AllQuestions[ind].Asked = true;
            NumQuestionAsked++;
        }
    }

    /// <summary>
    /// Index selects the slot in Elements whose input should be checked.
    /// </summary>
    public void OnEdit(int index)
    {
        Elements[index].CheckAnswerCall();
    }

    public void ShowHint()
    {
        if(NumOfHints > 0)
        {
            // Only the first slot currently showing a question gets the hint.
            for(int i = 0; i < Elements.Length; i++)
            {
                if (Elements[i].Assigned)
                {
                    CentralizedMonoBehaviour.Instance.StartCoroutine(Elements[i].ShowHint());
                    break;
                }
            }
            // The counter drops even when no slot is assigned and nothing is shown.
            NumOfHints--;
            hintCountTxt.text = NumOfHints.ToString();
        }

        if(NumOfHints == 0)
        {
            hintBtn.SetActive(false);
            videoBtn.SetActive(true);
        }
    }

    public void WatchVideoToGetHints()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(0))
        {
            // Removing before adding keeps repeated presses from registering the handler more than
            // once.
            ConsoliAds.onRewardedVideoAdCompletedEvent -= AddVideoReward;
            ConsoliAds.onRewardedVideoAdCompletedEvent += AddVideoReward;
            ConsoliAds.Instance.ShowRewardedVideo(0);
        }
        else
        {
            Debug.Log("Video Not Available");
        }
    }

    public void AddVideoReward()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= AddVideoReward;
        // Sets the count to 2 rather than adding to what is left.
        NumOfHints = 2;
        hintCountTxt.text = NumOfHints.ToString();
        hintBtn.SetActive(true);
        videoBtn.SetActive(false);
    }

    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= AddVideoReward;
    }
}

/// <summary>
/// Asked is set when the question is dispatched to a slot; Status is set only on a correct answer.
/// </summary>
[System.Serializable]
public class PictureNameQuestion
{
    public Sprite Pic;
    public string Name;
    public string Name1;
    public bool Asked;
    public bool Status;
}

[System.Serializable]
public class QuizUIElements
{
    public InputField input;
    public Text Hint;
    public float hintDuration;
    public Image Img;
    public Image Tick;
    public GameObject Cross;

    /// <summary>
    /// True from AssignValuesToCurQuestion until 0.3 s after a correct answer.
    /// </summary>
    public bool Assigned;

    public PictureNameQuestion curQuestion;

    public void AssignValuesToCurQuestion()
    {
        Img.sprite = curQuestion.Pic;
        Img.gameObject.SetActive(true);
        Tick.gameObject.SetActive(false);
        Assigned = true;
    }

    public void CheckAnswerCall()
    {
        CentralizedMonoBehaviour.Instance.StartCoroutineDelegate(CheckAnswer);
    }

    /// <summary>
    /// Waits 1 s before reading the input, and ignores empty text. A match with either name,
    /// ignoring case, shows the tick, clears the input and frees the slot after 0.3 s. A miss
    /// replays the cross animation and the buzzer.
    /// </summary>
    private IEnumerator CheckAnswer()
    {
        yield return new WaitForSeconds(1);
        if (string.IsNullOrEmpty(input.text))
        {
            yield break;
        }
        if (string.Equals(curQuestion.Name, input.text, StringComparison.OrdinalIgnoreCase) || string.Equals(curQuestion.Name1, input.text, StringComparison.OrdinalIgnoreCase))
        {
            curQuestion.Status = true;
            Img.gameObject.SetActive(false);
            Tick.gameObject.SetActive(true);
            input.text = string.Empty;
            yield return new WaitForSeconds(0.3f);
            Img.sprite = null;
            Assigned = false;
        }
        else
        {
            Cross.SetActive(true);
            // Resetting before setting makes a second wrong answer retrigger the animation instead
            // of leaving a stale trigger.
            Cross.GetComponent<Animator>().ResetTrigger("Trigger");
            Cross.GetComponent<Animator>().SetTrigger("Trigger");
            Manager.manager.PlayWrongQuestionBuzzer();
        }
        Hint.text = "Enter Name...";
    }

    public void SetImageToNative()
    {
        Img.SetNativeSize();
    }

    /// <summary>
    /// Types Name only, not Name1, at 0.1 s per letter, holds until hintDuration - 1 s, then fades
    /// for 1 s. For example, "Cat" with hintDuration 3 gives 0.3 s of typing, a 2 s hold and 1 s of
    /// fade.
    /// </summary>
    public IEnumerator ShowHint()
    {
        input.text = string.Empty;
        string correctAnswer = curQuestion.Name;
        Hint.text = string.Empty;
        for(int i = 0; i < correctAnswer.Length; i++)
        {
            Hint.text += correctAnswer[i];
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(hintDuration - 1f);
        Hint.GetComponent<VanishingEffect>().Play();
        yield return new WaitForSeconds(1f);
        Hint.text = "Enter Name...";
    }
}

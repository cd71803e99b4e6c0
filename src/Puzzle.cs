/*
 * Drives a drag-and-place puzzle. Start pairs each base slot with the drag element at the same
 * index. StartPuzzle, run as a coroutine, can aim the ClassCameraController at tartget and
 * position and wait 2 s. It then shows the canvas and starts a watcher that completes the puzzle
 * once ElementsAdjusted reaches BaseElements.Length. Completion shows look for 2 s before hiding
 * it and the canvas. Hints use a counter that a rewarded video refills.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Puzzle : MonoBehaviour
{
    public GameObject PuzzleCanvasScreen;
    public PBaseElement[] BaseElements;
    public DragElement[] UperElements;
    public int ElementsAdjusted;
    public bool PuzzleCompleted;
    public GameObject look;
    public GameObject PuzzleLookToShow;

    [Header("Hints")]
    public int NumOfHints;

    public Text hintCountTxt;
    public GameObject hintBtn;
    public GameObject videoBtn;

    [Header("Camera Info")]
    public Transform tartget;

    public Transform position;

    private void Start()
    {
        // UperElements must be at least as long as BaseElements, since pairing is by shared index.
        for (var i = 0; i < BaseElements.Length; i++)
        {
            BaseElements[i].OrignalElement = UperElements[i];
        }
        // This class only resets ElementsAdjusted; the watcher relies on it being raised elsewhere
        // as pieces are placed.
        ElementsAdjusted = 0;
        PuzzleCompleted = false;

        
        if(NumOfHints > 0)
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

    public IEnumerator StartPuzzle()
    {
        // Without a target, the camera is left alone and the canvas appears at once, with no 2 s
        // wait.
        if (tartget != null)
        {
            Camera.main.GetComponent<ClassCameraController>().Target = tartget;
            Camera.main.GetComponent<ClassCameraController>().Position = position;
            yield return  new WaitForSeconds(2f);
        }
        if (PuzzleCanvasScreen != null)
        {
            PuzzleCanvasScreen.SetActive(true);
        }
        StartCoroutine( ElementsCounter());

    }

    IEnumerator ElementsCounter()
    {
        yield return new WaitUntil(() => ElementsAdjusted == BaseElements.Length);
        OnPuzzleComplete();
        Debug.Log("PuzzleCompleted");
    }

    public void OnPuzzleComplete()
    {
        PuzzleCompleted = true;
        look.SetActive(true);
        // Called by name, so renaming TurnOffLook would silently stop it from running.
        Invoke("TurnOffLook", 2.0f);
    }

    public void TurnOffLook()
    {
        look.SetActive(false);
        PuzzleCanvasScreen.SetActive(false);
    }

    public void ShowLook(bool active)
    {
        PuzzleLookToShow.SetActive(active);
    }

    public void ShowHint()
    {
        if(NumOfHints > 0)
        {
            for (int i = 0; i < BaseElements.Length; i++)
            {
                // Pulses the first unplaced base slot and its paired drag element with their
                // TweenScale components.
                if (!BaseElements[i].Placed)
                {
                    BaseElements[i].GetComponent<TweenScale>().PlayForward();
                    UperElements[i].GetComponent<TweenScale>().PlayForward();
                    break;
                }
            }
            // Decremented even when every slot is already placed.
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
            // Removing first keeps the handler registered once however often the button is
            // pressed.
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
        // Sets the count to 2, not adds to it.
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

/*
 * Copies a Text's content into myText after a 0.01 s delay, and gives UI hooks to play a position
 * tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ShowInputFieldInput : MonoBehaviour
{

    public Text myText;
    public TweenPosition myTween;

    public void Map (Text text)
    {
        StartCoroutine(fd(text));
    }

    IEnumerator fd(Text text)
    {
        // Reads text.text only after the delay, not at call time.
        yield return new WaitForSeconds(0.01f);
        myText.text = text.text;
    }

    public void tweenPositionForward()
    {
        // Resetting first makes every forward play start from the tween's beginning.
        myTween.ResetToBeginning();
        myTween.PlayForward();
    }

    public void tweenPositionReverse()
    {
        myTween.PlayReverse();
    }
}

/*
 * Keeps its instance in a static field from Awake, so callers can run ShowGoodGame, which
 * activates the message and hides it after the given seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the good-game message for a while.
/// </summary>
public class GoodGame : MonoBehaviour
{
    public static GoodGame goodGame;
    public GameObject message;

    void Awake()
    {
        goodGame = this;
    }

    public void ShowGoodGame(float seconds)
    {
        StartCoroutine(Showing(seconds));
    }

    IEnumerator Showing(float seconds)
    {
        message.SetActive(true);
        yield return new WaitForSeconds(seconds);
        message.SetActive(false);
    }
}

/*
 * Animates the alpha of the Image on the same object from its current value to a target over the
 * given seconds, one step per frame. Do holds the last instance awakened. Calls that overlap run
 * separate coroutines, and both write alpha every frame.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen fade. FadeIn covers the screen and then raises OnFadedIn; FadeOut uncovers it.
/// </summary>
public class Fade : MonoBehaviour
{
    public static Fade Do;
    public static event Action OnFadedIn;

    void Awake()
    {
        Do = this;
    }

    public void FadeIn(float seconds)
    {
        StartCoroutine(Fading(1f, seconds));
    }

    public void FadeOut(float seconds)
    {
        StartCoroutine(Fading(0f, seconds));
    }

    IEnumerator Fading(float alpha, float seconds)
    {
        Image img = GetComponent<Image>();
        Color color = img.color;
        float start = color.a;
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            color.a = Mathf.Lerp(start, alpha, t / seconds);
            img.color = color;
            yield return null;
        }
        // With zero or negative seconds the loop never runs, so alpha jumps straight to the
        // target.
        color.a = alpha;
        img.color = color;
        if (alpha == 1f && OnFadedIn != null)
        {
            OnFadedIn();
        }
    }
}

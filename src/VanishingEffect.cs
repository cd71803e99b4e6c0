/*
 * Blinks an Image or a Text, chosen by myType. Start caches the matching component and Play starts
 * the blink coroutine. Each blink fades toward half the Graphic color's alpha over 0.2 s, then
 * toward 1.5 times it over 0.15 s, so one blink lasts 0.35 s. The color captured at the start is
 * written back at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VanishingEffect : MonoBehaviour
{
    public Type myType;
    public enum Type { Image,Text }
    /// <summary>
    /// At 0 no blinks run and the coroutine only reassigns the saved color.
    /// </summary>
    public int numOfBlinks = 0;

    private Image img;
    private Text txt;

    void Start ()
    {
        if(myType == Type.Image)
        {
            // Only the component for the chosen type is cached, so Play must come after Start.
            img = GetComponent<Image>();
        }
        else
        {
            txt = GetComponent<Text>();
        }
    }

    public void Play()
    {
        if(myType == Type.Image)
        {
            StartCoroutine(ImageVanishing());
        }
        else
        {
            StartCoroutine(TextVanishing());
        }
    }

     IEnumerator ImageVanishing()
    {
        Color orgA = img.color;
        for (int i = 0; i < numOfBlinks; i++)
        {
            Debug.Log("sdf");
            // CrossFadeAlpha fades the renderer's alpha and leaves img.color as it is, so each
            // target comes from the same color alpha. An alpha of 1 fades toward 0.5, then toward
            // 1.5.
            img.CrossFadeAlpha(img.color.a / 2f, 0.2f, true);
            yield return new WaitForSeconds(0.2f);
            img.CrossFadeAlpha(img.color.a * 1.5f, 0.15f, true);
            yield return new WaitForSeconds(0.15f);
        }
        img.color = orgA;
    }

    IEnumerator TextVanishing()
    {
        Color orgA = txt.color;
        for (int i = 0; i < numOfBlinks; i++)
        {
            txt.CrossFadeAlpha(txt.color.a / 2f, 0.2f, true);
            yield return new WaitForSeconds(0.2f);
            txt.CrossFadeAlpha(txt.color.a * 1.5f, 0.15f, true);
            yield return new WaitForSeconds(0.15f);
        }
        txt.color = orgA;
    }
}

/*
 * On start, moves this UI element at 1000 units per second toward the selected character's screen
 * position, converted through the canvas into world space. The destination is taken once, and the
 * element stops once its RectTransform is within 0.5 units of it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingFruit : MonoBehaviour
{
    public Transform target;
    public Canvas myCanvas;
    public RectTransform myRect;
    void Start()
    {
        myRect = GetComponent<RectTransform>();
        // Uses the SelectedCharacter PlayerPrefs key, defaulting to character 0.
        target = Manager.manager.Characters[PlayerPrefs.GetInt("SelectedCharacter",0)];
        StartCoroutine(StartMoving());
    }

    IEnumerator StartMoving(){
        Vector2 targetPosition = Camera.main.WorldToScreenPoint(target.position);
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, targetPosition, myCanvas.worldCamera, out pos);
        pos = myCanvas.transform.TransformPoint(pos);
        while(Vector2.Distance(myRect.position,pos) > 0.5f){
            transform.position = Vector3.MoveTowards(transform.position,pos,1000.0f * Time.deltaTime);
            yield return null;
            Debug.Log("dkfd");
        }
    }
}

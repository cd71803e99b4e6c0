/*
 * Runs the lunch mini game. StartLunch, started by LevelManager, shows a random fruit
 * TotalNumFoods times and waits for it to be eaten each time. CallStartMoving copies the shown
 * fruit into a moving image that flies toward a screen point one unit above the selected
 * character. When it arrives it sets eat, which ends the current round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Lunch : MonoBehaviour
{
   public int TotalNumFoods;
   public Sprite[] Fruits;
   public Image FruitImage;
   public Image MovingFruit;
   public Transform target;
   public Canvas myCanvas;
   public RectTransform myRect;
   public bool LunchCompleted;
   public bool eat;
   public GameObject background;

    void Start()
    {
        // The character comes from the SelectedCharacter PlayerPrefs key, defaulting to index 0.
        target = Manager.manager.Characters[PlayerPrefs.GetInt("SelectedCharacter",0)];
    }
    
    public void CallStartMoving(){
            MovingFruit.sprite = FruitImage.sprite;
            FruitImage.enabled = false;
            // Resets the scale tween so each flight starts from the tween's beginning.
            MovingFruit.GetComponent<TweenScale>().ResetToBeginning();
            MovingFruit.transform.position = FruitImage.transform.position;
            MovingFruit.gameObject.SetActive(true);
            StartCoroutine(StartMoving());
    }

    IEnumerator StartMoving(){
        // The destination is computed once, from the character's position raised one unit, and is
        // not updated during the flight.
        Vector2 targetPosition = Camera.main.WorldToScreenPoint(target.position+Vector3.up);
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, targetPosition, myCanvas.worldCamera, out pos);
        pos = myCanvas.transform.TransformPoint(pos);
        MovingFruit.GetComponent<TweenScale>().PlayForward();
        // The loop moves MovingFruit at 1000 units per second and ends when myRect is within 0.5
        // units of the destination.
        while(Vector2.Distance(myRect.position,pos) > 0.5f){
            MovingFruit.transform.position = Vector3.MoveTowards(MovingFruit.transform.position,pos,1000.0f*Time.deltaTime);
            yield return null;
        }
        MovingFruit.gameObject.SetActive(false);
        eat = true;
    }

    public IEnumerator StartLunch(){
        FruitImage.gameObject.SetActive(true);
        background.SetActive(true);
        // With TotalNumFoods at zero, lunch completes immediately.
        for(int i = 0 ; i < TotalNumFoods ; i++){
            eat = false;
            FruitImage.enabled = true;
            // Integer Random.Range excludes its upper bound, so any index from 0 to Length minus 1
            // can be chosen.
            FruitImage.sprite = Fruits[Random.Range(0,Fruits.Length)]; 
            yield return new WaitUntil(()=>eat==true);
        }

        LunchCompleted = true;
        background.SetActive(false);
    }

   
}

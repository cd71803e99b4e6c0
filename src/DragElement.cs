/*
 * Lets a UI puzzle piece follow the pointer across its canvas and snap into a 2D trigger slot
 * tagged DroppingPosition. Pointer events move the piece, and trigger enter and exit set or clear
 * the slot's PBaseElement curElement, which PBaseElement watches to count correct placements. When
 * the piece reaches its own correct slot, it snaps there and stops following the pointer for a
 * short time.
 */
#pragma warning disable 618

using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.EventSystems;
using DG.Tweening;


public class DragElement :EventTrigger
{
    Canvas myCanvas;
    RectTransform myRect;
    Vector2 pos;
    bool drag;
    float backTime;
    void Start()
    {
    myCanvas = GetComponentInParent<Canvas>();
    myRect = GetComponent<RectTransform>();
    
    }

  public override void OnPointerDown(PointerEventData data){
     drag = true;
     Vector2 newPos;
     // Converts the screen point into the canvas's local space through the canvas camera, then
     // back to world space, so the piece jumps under the pointer on press.
     RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, data.position, myCanvas.worldCamera, out newPos);
     transform.position = myCanvas.transform.TransformPoint(newPos);
     // Stops the idle scale tween and restores unit scale so a grabbed piece is shown at its
     // normal size.
     GetComponent<TweenScale>().enabled = false;
     GetComponent<RectTransform>().localScale = new Vector3(1,1,1);      
     }

     public override void OnPointerUp(PointerEventData data){
     }

     public override void OnDrag(PointerEventData data){
       
         if(drag){
          RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, data.position, myCanvas.worldCamera, out pos);
          transform.position = myCanvas.transform.TransformPoint(pos);
         }else{
             // After a snap, drag events are ignored for 0.25 seconds: snapped at time 10.0, an
             // event at 10.1 does nothing, and one at 10.3 only re-enables dragging, so the piece
             // moves again on the event after that.
             if(Time.time - backTime > 0.25f){
             drag = true;
         }
         }

         
     }
     public void OnTriggerEnter2D(Collider2D collider){
         if(collider.CompareTag("DroppingPosition")){
             // Only a piece entering an empty slot claims it.
             if(collider.GetComponent<PBaseElement>().curElement == null){
                 collider.GetComponent<PBaseElement>().curElement = this;
             }
             if(collider.GetComponent<PBaseElement>().OrignalElement == this){
           drag = false;
           backTime = Time.time;
           transform.position = collider.transform.position;
           AudioManager.audioManager.PlaySound(Manager.manager.PuzzleElementStickSound);
           collider.GetComponent<TweenScale>().enabled = false;
           collider.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
             }  
         }
     }

     public void OnTriggerExit2D(Collider2D collider){
         if(collider.CompareTag("DroppingPosition")){
             if(collider.GetComponent<PBaseElement>().curElement == this){
             collider.GetComponent<PBaseElement>().curElement = null;
             // Moves the piece to sibling index 19 under its parent, which changes its UI draw
             // order; PBaseElement moves a matched piece to index 2.
             transform.SetSiblingIndex(19);
             }          
         }
     }
    
}

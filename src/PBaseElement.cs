/*
 * Tracks whether the piece in this puzzle slot is the correct one and keeps the puzzle's
 * ElementsAdjusted count in step. A looping coroutine waits for curElement, set by DragElement
 * triggers, to equal OrignalElement. It then waits for the two to differ again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PBaseElement : MonoBehaviour
{
    public Puzzle myPuzzle;
    public DragElement OrignalElement;
    public DragElement curElement;
    public bool Placed;
    Collider2D myCollider;



    void Start()
    {
        myCollider = GetComponent<Collider2D>();
        StartCoroutine(Compairing());
    }
    IEnumerator Compairing(){
        while(true){
        yield return new WaitUntil(()=>OrignalElement == curElement);
         // Each increment is paired with a decrement on the next mismatch, so ElementsAdjusted
         // equals the number of slots currently matched.
         Placed = true;
         myPuzzle.ElementsAdjusted ++;
         // Sibling index 2 puts the matched piece early in its parent's draw order.
         curElement.transform.SetSiblingIndex(2);
        yield return new WaitUntil(()=>OrignalElement != curElement);
        Placed = false;
        myPuzzle.ElementsAdjusted --;
      
        }
    }
}

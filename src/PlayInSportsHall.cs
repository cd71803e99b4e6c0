/*
 * Tracks the player in the sports hall trigger for LevelManager's task 7. Entering sets Playing
 * and shows instructions only while display is on; leaving sets Played.
 */
using UnityEngine;
using DoozyUI;

public class PlayInSportsHall : MonoBehaviour
{
   public bool Playing;
   public bool Played;
   public bool display;
    
    private void OnTriggerEnter(Collider collider){
        if(collider.CompareTag("Player")){
            if(display)
            Dialogue.DLG.UpdateDlg("Play With Balls. After Playing Go Out of The Sports Hall.");
            Playing = true;
        }
    }

      private void OnTriggerExit(Collider collider){
        if(collider.CompareTag("Player")){
            // Played is set on any exit by the player, even while display is false.
            Played = true;
        }
    }
}

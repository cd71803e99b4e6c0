/*
 * Highlights a pickable object while the player stands in its trigger and offers it to Manager's
 * pick button. When ObjectPicked is called, it marks the object picked for LevelManager and hides
 * it.
 */
using UnityEngine;

public class PickAble : MonoBehaviour
{
    public MeshRenderer[] renderer;
    public bool pickAble;
    public bool picked;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider collider){
        if(collider.CompareTag("Player")){
            pickAble = true;
            ChangeEmission(true);
            Manager.manager.PickBtnON(this);
        }
    }

   
    private void OnTriggerExit(Collider collider){
      if(collider.CompareTag("Player")){
            pickAble = false;
            ChangeEmission(false);
            Manager.manager.PickBtnOff();
        }
    }

    void ChangeEmission(bool On){
          if(On){
            for(int i = 0 ; i< renderer.Length ; i++){
            for(int j = 0 ; j < renderer[i].materials.Length ; j++){
            // Reading materials gives this renderer its own material copies, so the emission
            // change does not touch the shared asset. White turns the highlight on and black turns
            // it off.
            renderer[i].materials[j].SetColor("_EmissionColor",Color.white);
            }
           }
            
          }else{
              for(int i = 0 ; i< renderer.Length ; i++){
            for(int j = 0 ; j < renderer[i].materials.Length ; j++){
              renderer[i].materials[j].SetColor("_EmissionColor",Color.black);
            }
        }
    }
  }

  public void ObjectPicked(){
      picked = true;
      gameObject.SetActive(false);
  }
}

/*
 * Editor helper, run from the component's context menu. For each image it assigns the sprite at
 * the same index, sets native size, names it Name plus the index and sets a 25x25 BoxCollider2D.
 */
using UnityEngine;
using UnityEngine.UI;


public class PuzzleAdjustment : MonoBehaviour
{
    public string Name;
    public Image[] imges;
    public Sprite[] sprites;

    [ContextMenu("Place")]
    void Replace()
    {
        Debug.Log("Chala");

        // sprites must be at least as long as imges, and every image needs a BoxCollider2D.
        for(int i = 0; i < imges.Length; i++)
        {
            imges[i].sprite = sprites[i];
            imges[i].SetNativeSize();
            imges[i].name = this.Name + i.ToString();
            imges[i].GetComponent<BoxCollider2D>().size = new Vector2(25, 25);
        }
    }
}

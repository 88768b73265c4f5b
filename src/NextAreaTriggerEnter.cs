/*
 * When the player's non-trigger collider enters, the camera moves 3 units right with y at 0 and z
 * at -10, and GG moves 0.25 units right at z -5.
 */
using UnityEngine;

public class NextAreaTriggerEnter : MonoBehaviour {
    private GameObject nextArea;
    public Camera mainCamera;
    public GameObject GG;
    void OnTriggerEnter2D(Collider2D col){
        if (col.gameObject.tag == "Player" && !col.isTrigger)
        {
            float x = mainCamera.transform.position.x;

            mainCamera.transform.position = new Vector3(x + 3f, 0f, -10f);
            GG.transform.position = new Vector3(GG.transform.position.x + 0.25f, GG.transform.position.y, -5f);
        }
    }
}

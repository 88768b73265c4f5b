using UnityEngine;

//создание объекта из шаблона
public class InstatiatePrefabScript : MonoBehaviour {

	public GameObject prefab;//шаблон 
	public GameObject parentGameObj;//позиция по которой нужно создать шаблон;

	public void instatiatePrefab(){
		Vector3 pos = parentGameObj.transform.position;
		// Offset of 0.01 toward the camera so the copy draws in front of the parent.
		Vector3 posNew = new Vector3 (pos.x,pos.y, pos.z - .01f);
		Instantiate (prefab, posNew, Quaternion.identity);
	}
}

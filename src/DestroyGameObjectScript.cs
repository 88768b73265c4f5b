using UnityEngine;

//скрипт для удаления объектов при завершении определённого события
public class DestroyGameObjectScript : MonoBehaviour {

	//удаление объекта
	public void destroyGameObj(){
		Destroy (gameObject);
	}

	//вывод объекта на задний план
	public void setZAxisToBack(){
		// z = 7 puts the object behind objects placed at smaller z.
		Vector3 pos = transform.position;
		transform.position = new Vector3 (pos.x, pos.y, 7);
	}
		
	//скрытие погибшего игрока
	public void destroyPlayerGameObj(){
		HeroBehavior hero = FindObjectOfType<HeroBehavior> ();
		// Only hides the sprite, leaving the hero object alive so it can be revived.
		if (hero.isDied) {
			hero.GetComponent<SpriteRenderer> ().enabled = false;
		}
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps z equal to y, so objects lower on screen sit nearer the camera.
/// </summary>
public class Zaxis : MonoBehaviour {// для 2D движения и обработки по оси Z
	private Vector3 direction;
	void Update () {
		// The transform is written only when z differs from y.
		if ((this.transform.position.y)!=(this.transform.position.z)) {
			direction.z = this.transform.position.y;
			direction.y = this.transform.position.y;
			direction.x = this.transform.position.x;
			this.transform.position = direction;
		}
	}
}

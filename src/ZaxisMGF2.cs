using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies x into z, so depth follows horizontal position.
/// </summary>
public class ZaxisMGF2 : MonoBehaviour {// для 2D движения и обработки по оси Z
	private Vector3 direction;
	void Update () {
		if ((this.transform.position.y)!=(this.transform.position.z)) {
			direction.y = this.transform.position.y;
			direction.x = this.transform.position.x;
			direction.z = this.transform.position.x;
			this.transform.position = direction;
		}
	}
}

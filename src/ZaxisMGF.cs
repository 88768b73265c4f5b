using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Same copy as Zaxis: keeps z equal to y.
/// </summary>
public class ZaxisMGF : MonoBehaviour {// для 2D движения и обработки по оси Z
	private Vector3 direction;
		void Update () {
		if ((this.transform.position.y)!=(this.transform.position.z)) {
			direction.z = this.transform.position.y;
			direction.y = this.transform.position.y;
			direction.x = this.transform.position.x;
			this.transform.position = direction;
		}
	}
}

// Small working replacement for the pathfinding asset's agent and graph (not the asset's code): the
// agent walks straight at its target; scanning the graph has nothing to build.
using UnityEngine;

public class AILerp : MonoBehaviour
{
	public Transform target;
	public bool canMove = true;
	public bool canSearch = true;
	public float speed = 3f;

	protected virtual void Update()
	{
		if (!canMove || target == null) return;
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
	}
}

public class AstarPath : MonoBehaviour
{
	public static AstarPath active { get { return FindObjectOfType<AstarPath>(); } }
	public void Scan() { }
}

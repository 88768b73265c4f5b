using UnityEngine;

/// <summary>
/// The elevator's ride back: it moves to its end point, and EndOfElevator tells the hero it has
/// arrived.
/// </summary>
public class ElevatorBackMove : MonoBehaviour
{
    public Transform end;
    public float speed;
    public static bool EndOfElevator;

    void Start()
    {
        EndOfElevator = false;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, end.position, speed * Time.deltaTime);
        if (transform.position == end.position)
        {
            EndOfElevator = true;
        }
    }
}

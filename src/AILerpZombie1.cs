using UnityEngine;

/// <summary>
/// The Zombie stage's pathfinding agent: a zombie chases its target through it, and zombieTrigger
/// wakes it by setting canMove and canSearch.
/// </summary>
public class AILerpZombie1 : AILerp
{
}

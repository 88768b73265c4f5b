using UnityEngine;
using Xunit;

// The engine stand-in is one global world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world at time 0.
public abstract class World
{
	protected World()
	{
		Host.Reset();
		Random.InitState(1);
	}

	protected static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		return MenuScene.Make(name, parent, active);
	}

	protected static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}
}

// Tests of the two singletons, through the engine stand-in.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins' state is static, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class UtilityTests
{
	/// <summary>
	/// Counts constructions so the test can see that the singleton built exactly one Thing.
	/// </summary>
	class Thing { public static int made; public Thing() { made++; } }
	/// <summary>
	/// Each test uses its own type, so an instance built by one test never answers another.
	/// </summary>
	public class Keeper : Utility.SingletonDontDestroy<Keeper> {}
	public class Hidden : Utility.SingletonDontDestroy<Hidden> {}
	public class Found : Utility.SingletonDontDestroy<Found> {}

	[Fact]
	public void SingletonBuildsOneInstanceOnFirstRead()
	{
		Assert.Equal( 0, Thing.made );
		Assert.Same( Utility.Singleton<Thing>.Instance, Utility.Singleton<Thing>.Instance );
		Assert.Equal( 1, Thing.made );
	}

	[Fact]
	public void SingletonDontDestroyKeepsTheFirstAcrossScenesAndDestroysACopy()
	{
		// Scene 0 makes two Keepers, and the test expects only the first to be left once the scene
		// wakes.
		Engine.scenes = new System.Action[]{ () => { new GameObject().AddComponent<Keeper>(); new GameObject().AddComponent<Keeper>(); }, () => {} };
		SceneManager.LoadScene( 0 );
		Keeper first = Keeper.Instance;
		Assert.Equal( new[]{ first }, Object.FindObjectsOfType<Keeper>() );
		// Loading scene 1 drops every object that is neither kept nor hidden, so the Keeper
		// survives only if it was marked kept.
		SceneManager.LoadScene( 1 );
		Assert.Equal( new[]{ first }, Object.FindObjectsOfType<Keeper>() );
		Assert.Same( first, Keeper.Instance );
	}

	[Fact]
	public void SingletonDontDestroyWithNoneBuildsAHiddenOne()
	{
		Hidden made = Hidden.Instance;
		// Build spares objects whose hideFlags are not None, so this one lasts across scene loads.
		Assert.Equal( HideFlags.HideAndDontSave, made.gameObject.hideFlags );
		Assert.Same( made, Hidden.Instance );
	}

	[Fact]
	public void SingletonDontDestroyInstanceTakesTheSceneOneBeforeItWakesAndKeepsIt()
	{
		Found found = null, read = null;
		// Instance is read inside the scene action, before Build sends Awake to the new
		// components.
		Engine.scenes = new System.Action[]{ () => { found = new GameObject().AddComponent<Found>(); read = Found.Instance; }, () => {} };
		SceneManager.LoadScene( 0 );
		Assert.Same( found, read );
		SceneManager.LoadScene( 1 );
		Assert.Equal( new[]{ found }, Object.FindObjectsOfType<Found>() );
	}
}

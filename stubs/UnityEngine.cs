// Stand-in for Unity's engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the members the plug-in calls, and Engine, its host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum KeyCode { None = 0, Escape = 27 }

	public class Object
	{
		public HideFlags hideFlags;

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.objects.SelectMany( o => o.components ).OfType<T>().ToArray(); }
		public static void DontDestroyOnLoad( Object target ) { ( target as GameObject ?? ( (Component)target ).gameObject ).keep = true; }
		public static void DestroyImmediate( Object obj ) { if( obj is Component c ) c.gameObject.components.Remove( c ); else Engine.objects.Remove( (GameObject)obj ); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal void Send( string message ) { GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic )?.Invoke( this, null ); }

		/// <summary>
		/// Runs the routine to its first yield; Engine.Frame goes on with it each frame.
		/// </summary>
		public void StartCoroutine( IEnumerator routine ) { if( routine.MoveNext() ) Engine.routines.Add( ( this, routine ) ); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;

		public GameObject() { Engine.objects.Add( this ); }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		public void SetActive( bool value ) { Engine.OnMain( "SetActive" ); activeSelf = value; }

		/// <summary>
		/// Wakes the component at once, or, while a scene is set up, once all its objects are made.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance( typeof( T ), true );
			component.gameObject = this;
			components.Add( component );
			if( Engine.asleep != null ) Engine.asleep.Add( component );
			else ( component as MonoBehaviour )?.Send( "Awake" );
			return component;
		}
	}

	public static class Debug
	{
		public static void Log( object message ) { Console.WriteLine( message ); }
	}

	public static class Input
	{
		public static bool GetKeyDown( KeyCode key ) { return Engine.down.Contains( key ); }
	}

	public static class Application
	{
		public static event Action quitting;
		public static void Quit() { quitting?.Invoke(); }
	}

	public static class Mathf
	{
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Math.Clamp( t, 0f, 1f ); }
		public static float Ceil( float f ) { return MathF.Ceiling( f ); }
	}

	public class AsyncOperation
	{
		internal int sceneBuildIndex;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	/// <summary>
	/// The host's part of the engine: the scenes in build order, each an action that sets up its
	/// objects; one frame; a key press for the next frame.
	/// </summary>
	public static class Engine
	{
		public static Action[] scenes = new Action[0];

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static List<Component> asleep;
		internal static AsyncOperation loading;
		internal static Thread main;
		internal static int activeScene;
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static void Press( KeyCode key ) { pressed.Add( key ); }

		/// <summary>
		/// Throws when a member Unity keeps to its main thread (the one that loads scenes) is called off it.
		/// </summary>
		internal static void OnMain( string member ) { if( main != null && Thread.CurrentThread != main ) throw new InvalidOperationException( member + " can only be called from the main thread." ); }

		public static void Frame()
		{
			down = pressed;
			pressed = new HashSet<KeyCode>();

			// An asynchronous load stops at 0.9 until its activation is allowed.
			AsyncOperation op = loading;
			if( op != null && op.allowSceneActivation && op.progress >= 0.9f )
			{
				loading = null;
				Build( op.sceneBuildIndex );
				op.progress = 1;
				op.isDone = true;
			}
			else if( op != null ) op.progress = Math.Min( op.progress + 0.3f, 0.9f );

			foreach( GameObject o in objects.ToList() )
			{
				if( !o.activeSelf || !objects.Contains( o ) ) continue;
				foreach( MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList() )
				{
					if( !b.started ) { b.started = true; b.Send( "Start" ); }
					b.Send( "Update" );
				}
			}

			foreach( var r in routines.ToList() )
			{
				bool held = r.routine.Current is AsyncOperation wait && !wait.isDone;
				if( !objects.Contains( r.owner.gameObject ) || !held && !r.routine.MoveNext() ) routines.Remove( r );
			}
		}

		/// <summary>
		/// Drops the old scene's objects but the kept and hidden ones, makes the new scene's objects,
		/// then wakes them.
		/// </summary>
		internal static void Build( int sceneBuildIndex )
		{
			main = Thread.CurrentThread;
			objects.RemoveAll( o => !o.keep && o.hideFlags == HideFlags.None );
			asleep = new List<Component>();
			scenes[sceneBuildIndex]();
			activeScene = sceneBuildIndex;
			List<Component> waking = asleep;
			asleep = null;
			foreach( MonoBehaviour b in waking.OfType<MonoBehaviour>() ) b.Send( "Awake" );
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
		public static void LoadScene( int sceneBuildIndex ) { Engine.Build( sceneBuildIndex ); }
		public static AsyncOperation LoadSceneAsync( int sceneBuildIndex ) { return Engine.loading = new AsyncOperation { sceneBuildIndex = sceneBuildIndex }; }
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		private float shown;
		public float value { get { return shown; } set { Engine.OnMain( "Slider.value" ); shown = value; } }
	}
}

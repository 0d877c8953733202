using UnityEngine;

namespace Utility
{
	public class SingletonDontDestroy<T> : MonoBehaviour where T : Component
	{
		private static volatile T m_instance = null;
		private static object syncRoot = new object();

		public static T Instance
		{
			get
			{
				if( m_instance == null )
				{
					lock( syncRoot )
					{
						if( m_instance == null )
						{	
							// A T already in the scene is taken; only with none is a new hidden
							// object created here.
							m_instance = FindObjectOfType<T>();
							if( m_instance != null ) return m_instance;

							GameObject instance = new GameObject();
							// HideAndDontSave keeps the object out of the hierarchy and saved
							// scenes and stops it being unloaded on scene change. It is not
							// cleaned up automatically.
							instance.hideFlags = HideFlags.HideAndDontSave;
							m_instance = instance.AddComponent<T>();
						}
					}
				}
				return m_instance;
			}
		}

		public virtual void Awake()
		{
			// The first Awake, or that of the one Instance took, claims the slot. Any other copy
			// destroys its whole GameObject at once, so later Awake code on it must not assume it
			// survives.
			if( m_instance == null || m_instance == this as T )
			{
				lock( syncRoot )
				{
					if( m_instance == null || m_instance == this as T )
					{
						m_instance = this as T;
						DontDestroyOnLoad( this );
					}
				}
			}
			else DestroyImmediate( gameObject );
		}
	}
}

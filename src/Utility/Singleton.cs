/*
 * Lazy singleton using a double-checked lock. The first read of Instance creates T through its
 * parameterless constructor, and every later read returns that same object.
 */
using UnityEngine;

namespace Utility
{
	public class Singleton<T> where T : class, new()
	{
		private static volatile T m_instance;
		private static object syncRoot = new object();

		public static T Instance
		{
			get
			{
				if( m_instance == null )
				{
					lock( syncRoot ){ if( m_instance == null ) m_instance = System.Activator.CreateInstance<T>(); }
				}
				return m_instance;
			}
		}
	}
}

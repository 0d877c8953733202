// Stand-in for Unity's JNI bridge: the "Java" classes are the C# classes of the ad SDK stand-in, found by their full Java name.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException( string message ) : base( message ){}
	}

	public class AndroidJavaObject
	{
		internal readonly object instance;
		private readonly Type type;

		internal AndroidJavaObject( object instance, Type type ) { this.instance = instance; this.type = type; }

		public void Call( string methodName, params object[] args ) { Invoke( methodName, args ); }
		public T Call<T>( string methodName, params object[] args ) { return Result<T>( Invoke( methodName, args ) ); }

		private object Invoke( string methodName, object[] args )
		{
			if( instance is Enum && methodName == "ordinal" ) return Convert.ToInt32( instance );
			return Reach( type, instance, methodName, args.Select( a => a is AndroidJavaObject j ? j.instance : a ).ToArray() );
		}

		/// <summary>
		/// A Java object comes back wrapped (null stays null), a primitive or string as it is; the bridge
		/// has no other return type.
		/// </summary>
		private static T Result<T>( object value )
		{
			if( typeof( T ) == typeof( AndroidJavaObject ) ) return (T)(object)( value == null ? null : new AndroidJavaObject( value, value.GetType() ) );
			if( !typeof( T ).IsPrimitive && typeof( T ) != typeof( string ) ) throw new Exception( "JNI: unknown return type " + typeof( T ) );
			return (T)value;
		}

		/// <summary>
		/// Calls the method of that name whose parameters take the arguments; a static one when there
		/// is no target.
		/// </summary>
		internal static object Reach( Type type, object target, string methodName, object[] args )
		{
			MethodInfo method = type.GetMethods().FirstOrDefault( m => m.Name == methodName && m.IsStatic == ( target == null )
				&& m.GetParameters().Length == args.Length
				&& m.GetParameters().Zip( args, ( p, a ) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType( a ) ).All( fits => fits ) );
			if( method == null ) throw new AndroidJavaException( "java.lang.NoSuchMethodError: " + type.FullName + "." + methodName );
			return method.Invoke( target, args );
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass( string className ) : base( null, AppDomain.CurrentDomain.GetAssemblies().Select( a => a.GetType( className ) ).FirstOrDefault( t => t != null )
			?? throw new AndroidJavaException( "java.lang.ClassNotFoundException: " + className ) ){}

		public void CallStatic( string methodName, params object[] args ) { Call( methodName, args ); }
		public T CallStatic<T>( string methodName, params object[] args ) { return Call<T>( methodName, args ); }
	}

	/// <summary>
	/// A C# object that "Java" holds as an implementation of the named Java interface.
	/// </summary>
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy( string javaInterface ) { this.javaInterface = javaInterface; }

		/// <summary>
		/// How Java reaches the proxy: a Java object arrives wrapped as AndroidJavaObject.
		/// </summary>
		public virtual AndroidJavaObject Invoke( string methodName, object[] args )
		{
			args = args.Select( a => a == null || a is string || a.GetType().IsPrimitive ? a : new AndroidJavaObject( a, a.GetType() ) ).ToArray();
			AndroidJavaObject.Reach( GetType(), this, methodName, args );
			return null;
		}
	}
}

// Stand-in for the Unity engine: AndroidJavaClass and AndroidJavaObject. A Java class's static field is an
// object that the host registers (the stand-in Android activity in stubs/Android); Call reaches its public
// method of the same name. Written for this project's host; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
		private readonly string className;
		private readonly object target;

		internal AndroidJavaObject(string className, object target)
		{
			this.className = className;
			this.target = target;
		}

		public static void RegisterStatic(string className, string fieldName, object value) { statics[className + "." + fieldName] = value; }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (!statics.TryGetValue(className + "." + fieldName, out object value))
				throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
			return (FieldType)(object)new AndroidJavaObject(value.GetType().Name, value);
		}

		public void Call(string methodName, params object[] args)
		{
			MethodInfo method = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null)
				throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
			method.Invoke(target, args);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, null) { }
	}
}

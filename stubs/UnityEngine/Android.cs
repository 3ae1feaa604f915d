// Stand-in for the Android host's Java bridge (AndroidJavaObject, AndroidJavaClass): no Java runs. Every call is logged with
// Debug.Log ("AndroidJavaObject <class>.<method>(args)") and succeeds: T = AndroidJavaObject answers a new object named
// "<class>.<member>", a static string field answers its own name "<class>.<field>", anything else answers default(T).
// The exception is java.io.File, made with a path: exists/isFile/isDirectory answer from the real file system,
// getPath/getAbsolutePath/toString answer the path.
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		private readonly string m_ClassName;
		private readonly object[] m_Args;

		public AndroidJavaObject(string className, params object[] args) : this(className, args, true)
		{
		}

		internal AndroidJavaObject(string className, object[] args, bool log)
		{
			m_ClassName = className;
			m_Args = args ?? new object[0];
			if (log)
			{
				Debug.Log("AndroidJavaObject new " + className + "(" + FormatArgs(m_Args) + ")");
			}
		}

		public void Call(string methodName, params object[] args)
		{
			Log(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			if (m_ClassName == "java.io.File" && m_Args.Length == 1 && m_Args[0] is string)
			{
				string path = (string)m_Args[0];
				object answer = null;
				switch (methodName)
				{
					case "exists":
						answer = File.Exists(path) || Directory.Exists(path);
						break;
					case "isFile":
						answer = File.Exists(path);
						break;
					case "isDirectory":
						answer = Directory.Exists(path);
						break;
					case "getPath":
					case "getAbsolutePath":
					case "toString":
						answer = methodName == "getAbsolutePath" ? Path.GetFullPath(path) : path;
						break;
				}
				if (answer is T)
				{
					return (T)answer;
				}
			}
			return Answer<T>(methodName, false);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			return Answer<T>(methodName, false);
		}

		public T GetStatic<T>(string fieldName)
		{
			Log(fieldName, null);
			return Answer<T>(fieldName, true);
		}

		public override string ToString()
		{
			return m_ClassName;
		}

		private T Answer<T>(string member, bool isField)
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
			{
				return (T)(object)new AndroidJavaObject(m_ClassName + "." + member, null, false);
			}
			if (isField && typeof(T) == typeof(string))
			{
				return (T)(object)(m_ClassName + "." + member);
			}
			return default(T);
		}

		private void Log(string member, object[] args)
		{
			Debug.Log("AndroidJavaObject " + m_ClassName + "." + member + (args == null ? "" : "(" + FormatArgs(args) + ")"));
		}

		private static string FormatArgs(object[] args)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < args.Length; i++)
			{
				if (i > 0)
				{
					sb.Append(", ");
				}
				sb.Append(FormatArg(args[i]));
			}
			return sb.ToString();
		}

		private static string FormatArg(object arg)
		{
			if (arg == null)
			{
				return "null";
			}
			if (arg is string)
			{
				return "\"" + arg + "\"";
			}
			return arg.ToString();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, null, false)
		{
			Debug.Log("AndroidJavaClass " + className);
		}
	}
}

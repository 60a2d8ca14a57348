// Stand-in for the Unity engine: AndroidJavaClass; the Java side of the ads plug-in cannot run here.
using System;

namespace UnityEngine;

public class AndroidJavaClass : IDisposable
{
	public AndroidJavaClass(string className)
	{
	}

	public void CallStatic(string methodName, params object[] args)
	{
		Console.WriteLine("ads: " + methodName);
	}

	public T CallStatic<T>(string methodName, params object[] args)
	{
		return default(T);
	}

	public void Dispose()
	{
	}
}

using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's scene, preferences and the scripts' static state are shared, so tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with no preferences and no input.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// What the scripts and the stand-ins printed while act ran.
	/// </summary>
	protected static string Output(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { act(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>
	/// A class's private static state as at the program's start.
	/// </summary>
	protected static void Fresh(Type type)
	{
		foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			if (!field.IsLiteral) field.SetValue(null, field.FieldType == typeof(string) ? string.Empty : null);
	}
}

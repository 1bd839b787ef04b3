using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine world is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
	public static void Frames(int count)
	{
		for(int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
	}

	public static void Press(KeyCode key)
	{
		Input.keys.Add(key);
		Engine.Frame();
	}

	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// The loaded scenes: the live objects that register themselves with AddSceneOnLoad.
	public static string[] Scenes()
	{
		return Engine.objects.Where(o => o.GetComponent<AddSceneOnLoad>() != null).Select(o => o.name).ToArray();
	}
}

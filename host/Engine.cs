// The engine's part for the example host: loads scenes by build index and runs the frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Engine
{
	public static void load(int index)
	{
		Scene.clear();
		Scene.loadedLevel = index;
		Scene.loading = true;
		Scenes.build(index);
		Scene.loading = false;
		foreach (MonoBehaviour mb in behaviours()) mb.awakeOnLoad();
		// The scene's scripts start before the player can act on it.
		startPass();
	}

	private static void startPass()
	{
		foreach (MonoBehaviour mb in behaviours().Where(b => !b.started))
		{
			mb.started = true;
			Scene.send(mb, "Start");
		}
	}

	/// <summary>One frame: Start once, Update, coroutines, OnGUI, then destroys and a pending scene load.</summary>
	public static void frame()
	{
		Time.advance();
		startPass();
		foreach (MonoBehaviour mb in behaviours()) Scene.send(mb, "Update");
		stepCoroutines();
		GUI.beginFrame();
		foreach (MonoBehaviour mb in behaviours()) Scene.send(mb, "OnGUI");
		Scene.destroyPending();
		if (Scene.pendingLevel >= 0)
		{
			int level = Scene.pendingLevel;
			Scene.pendingLevel = -1;
			load(level);
		}
	}

	public static void frames(int n)
	{
		for (int i = 0; i < n && !Scene.quitRequested; i++) frame();
	}

	private static List<MonoBehaviour> behaviours()
	{
		return Scene.objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b && b.enabled).ToList();
	}

	private static void stepCoroutines()
	{
		foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in Scene.coroutines.ToList())
		{
			if (c.Value.Current is CustomYieldInstruction wait && wait.keepWaiting)
			{
				// A frame takes real time while a request is under way, as on a device.
				Thread.Sleep(5);
				continue;
			}
			if (!c.Key || !c.Value.MoveNext()) Scene.coroutines.Remove(c);
		}
	}
}

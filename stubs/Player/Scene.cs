// The player's scene: what Unity would load from the game's scene file, built by hand as blank placeholders.
// Not Unity: part of the plain stand-in that lets the game's own code run here.
using System;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	// loads the scene on an empty engine, with PlayerPrefs from prefs_path, and runs the first frame (game.Start)
	public static game Load(string prefs_path)
	{
		Host.Reset();
		Host.LoadPrefs(prefs_path);

		GameObject root = new GameObject("game");
		root.AddComponent<Camera>();
		root.AddComponent<AudioSource>();
		game g = root.AddComponent<game>();
		FillPublicFields(g);

		for (int v = 0; v < 4; v++)
		{
			GameObject venue = new GameObject("venue_" + v);
			GameObject track = new GameObject("track");
			track.transform.SetParent(venue.transform);
			track.AddComponent<MeshRenderer>();
			track.AddComponent<Rigidbody>().isKinematic = true;
			// blank placeholder for the track art: one flat box over the skating area, top at y = 0
			BoxCollider floor = track.AddComponent<BoxCollider>();
			float half_x = RDLibrary.venue_straightaway_edge[v] + RDLibrary.venue_max_radius[v] + 1f;
			float half_z = RDLibrary.venue_max_radius[v] + 1f;
			floor.size = new Vector3(half_x * 2, 1, half_z * 2);
			floor.center = new Vector3(0, -0.5f, 0);
		}

		Host.Frame();
		return g;
	}

	// as the scene's inspector would: a blank object for each public field of game that holds a UI element or an object, and for each empty slot of such a public array
	private static void FillPublicFields(game g)
	{
		foreach (FieldInfo f in typeof(game).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType.IsArray)
			{
				Array a = (Array)f.GetValue(g);
				if (a == null || !IsSceneType(f.FieldType.GetElementType()))
				{
					continue;
				}
				for (int i = 0; i < a.Length; i++)
				{
					if (a.GetValue(i) == null)
					{
						a.SetValue(Blank(f.FieldType.GetElementType(), f.Name + "[" + i + "]"), i);
					}
				}
			}
			else if (IsSceneType(f.FieldType) && f.GetValue(g) == null)
			{
				f.SetValue(g, Blank(f.FieldType, f.Name));
			}
		}
	}

	private static bool IsSceneType(Type t)
	{
		return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
	}

	private static object Blank(Type t, string name)
	{
		GameObject go = new GameObject(name);
		if (t == typeof(GameObject))
		{
			return go;
		}
		if (typeof(Transform).IsAssignableFrom(t))
		{
			return go.transform;
		}
		return typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(t).Invoke(go, null);
	}
}

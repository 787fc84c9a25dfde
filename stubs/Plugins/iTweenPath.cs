// Stand-in for iTween's path component: a named list of points that the scene registers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>(StringComparer.OrdinalIgnoreCase);

	void OnEnable() { paths[pathName] = this; }
	void OnDisable() { paths.Remove(pathName); }

	// The points of the path of that name in the scene
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (paths.TryGetValue(requestedName, out path)) return path.nodes.ToArray();
		Debug.Log("no camera path is named " + requestedName);
		return null;
	}
}

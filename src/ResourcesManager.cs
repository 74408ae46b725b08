using UnityEngine;

public class ResourcesManager
{
	/// <summary>Null when nothing of that type is at the path.</summary>
	public static T Load<T> (string path) where T : Object
	{
		return Resources.Load<T> (path);
	}
}

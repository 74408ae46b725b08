using System.Collections.Generic;
using UnityEngine;

public class ViewModuleManager
{
	Dictionary<string, ViewModule> m_views = new Dictionary<string, ViewModule> ();
	Dictionary<string, GameObject> m_roots = new Dictionary<string, GameObject> ();

	/// <summary>Views are registered at start, with their events subscribed then.</summary>
	public void RegisterViewModule (ViewModule view)
	{
		m_views [view.GetName ()] = view;
		view.SubscribeEvents (Singleton<EventSystem>.GetSingleton ());
	}

	/// <summary>Builds the view on its first open, then shows it and calls OnOpen.</summary>
	public void OpenView (string name)
	{
		ViewModule view = m_views [name];
		GameObject root;
		if (!m_roots.TryGetValue (name, out root)) {
			root = view.OnCreate ();
			m_roots [name] = root;
		}
		root.SetActive (true);
		view.OnOpen ();
	}

	/// <summary>Hides an open view and calls OnClose; a view that is not open is left alone.</summary>
	public void CloseView (string name)
	{
		GameObject root;
		if (m_roots.TryGetValue (name, out root) && root.activeSelf) {
			root.SetActive (false);
			m_views [name].OnClose ();
		}
	}

	public T GetViewModule<T> (string name) where T : class, ViewModule
	{
		return m_views [name] as T;
	}
}

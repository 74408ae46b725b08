using System.Collections.Generic;
using DG.Tweening;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// A placed track group: its tracks in the order the ball takes them, and the wave it was placed
/// for.
/// </summary>
public class TrackGroupBehaviourScript : MonoBehaviour
{
	public Tracklink_wave TrackData;
	public Dictionary<int, GameObject> TrackDic = new Dictionary<int, GameObject> ();

	void Awake ()
	{
		// A track is a child with a path; its first waypoint is where the ball lands.
		foreach (DOTweenPath path in gameObject.GetComponentsInChildren<DOTweenPath> ()) {
			TrackDic [TrackDic.Count] = path.gameObject;
		}
	}

	public GameObject GetTrackByIndex (int index)
	{
		return TrackDic [index];
	}
}

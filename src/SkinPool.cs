/*
 * Holds the two shared road materials and the list of per-skin colors and medium prefabs that the
 * skin manager reads by skin id.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinPool : MonoBehaviour
{

	public Material m_baseRoad;
	public Material m_baseCurrentRoad;
	public List<SkinData> m_skingDatas = new List<SkinData> ();
}

[System.Serializable]
public class SkinData
{
	public GameObject m_mediumPrefab;
	public int m_skinID = 1;
	public Color m_roadColor = Color.white;
	public Color m_currentRoadColor = Color.white;
	public Color m_currentPhantomColor = Color.white;
}

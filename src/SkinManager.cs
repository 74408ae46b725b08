/*
 * Applies skin colors from a SkinPool to two shared road materials, and places a skin's medium
 * prefab in front of the main camera. SetSkinPool comes first: it stores the pool and runs
 * Refresh, and Update does nothing until a pool is set. The Refresh methods pick the SkinData
 * whose id matches CurrentId and install per-frame color delegates, which Update then runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LocalModels.Bean;

public class SkinManager
{
	public delegate void OnUpdate ();

	public OnUpdate m_roadUpdate;
	public OnUpdate m_currentRoadUpdate;
	SkinPool m_skinPool;
	[SerializeField]
	int m_currentId = 1;
	/// <summary>
	/// Scales Time.deltaTime in the gradual fades, e.g. at 60 fps each frame moves about 5/60 of
	/// the way to the target color.
	/// </summary>
	float m_rangeSpeed = 5;

	GameObject m_medium;

	public int CurrentId { get { return m_currentId; } set { m_currentId = value; } }

	public SkinPool GetSkinPool { get { return m_skinPool; } }

	public void SetSkinPool (SkinPool skinPool)
	{
		m_skinPool = skinPool;
		Refresh ();
	}

	public void Update ()
	{
		if (m_skinPool == null) {
			return;
		}
		if (m_roadUpdate != null) {
			m_roadUpdate ();
		}
		if (m_currentRoadUpdate != null) {
			m_currentRoadUpdate ();
		}
	}

	public int GetMaterialsDatasIDByLevel (int level)
	{
		// The first table row whose level matches supplies the materials id; with no match, the
		// current id is kept.
		List<Rangecolors_data> list = Singleton<LocalModels.LocalModelManager>.GetSingleton ().GetRangecolors_dataModelInstance ().GetAllElements ().Where (c => c.level == level).ToList ();
		if (list != null && list.Count > 0) {
			return list [0].materialsdataid;
		}
		return m_currentId;
	}

	public void RefreshInstScene (GameObject target = null)
	{
		List<Renderer> rends;
		if (target == null) {
			rends = GameObject.FindObjectsOfType<Renderer> ().ToList ();
		} else {
			rends = target.GetComponentsInChildren<Renderer> ().ToList ();
		}
		// Only renderers on layer 17 get the shared road material, so all of them follow later
		// color changes to it.
		List<Renderer> roadRends = rends.Where (c => c.gameObject.layer == 17).ToList ();
		for (int i = 0; i < roadRends.Count; i++) {
			roadRends [i].material = m_skinPool.m_baseRoad;
		}
	}


	public Color GetPhantomColor ()
	{
		// With no skin matching CurrentId, the phantom color is white.
		SkinData sData = m_skinPool.m_skingDatas.Where (c => c.m_skinID == m_currentId).FirstOrDefault ();
		if (sData == null) {
			return Color.white;
		}
		return sData.m_currentPhantomColor;
	}

	/// <summary>
	/// 刷新道路颜色
	/// </summary>
	public void Refresh ()
	{
		// The current id is always reset from level 1 before colors are chosen.
		m_currentId = GetMaterialsDatasIDByLevel (1);
		SkinData sData = m_skinPool.m_skingDatas.Where (c => c.m_skinID == m_currentId).FirstOrDefault ();
		if (sData == null) {
			return;
		}
		Color roadColor = sData.m_roadColor;
		Color currentRoadColor = sData.m_currentRoadColor;
		// Color.Lerp clamps t to 1, so a t of 1000 sets the target color outright on each Update
		// instead of fading.
		m_roadUpdate = () => {
			m_skinPool.m_baseRoad.color = Color.Lerp (m_skinPool.m_baseRoad.color, roadColor, 1000);
		};
		m_currentRoadUpdate = () => {
			m_skinPool.m_baseCurrentRoad.color = Color.Lerp (m_skinPool.m_baseCurrentRoad.color, currentRoadColor, 1000);
		};
	}

	public void RefreshAllRoadMaterials ()
	{
		SkinData sData = m_skinPool.m_skingDatas.Where (c => c.m_skinID == m_currentId).FirstOrDefault ();
		if (sData == null) {
			return;
		}
		Color toColor = sData.m_roadColor;
		m_roadUpdate = () => {
			// Unlike Refresh, this fades toward the target over several frames.
			m_skinPool.m_baseRoad.color = Color.Lerp (m_skinPool.m_baseRoad.color, toColor, Time.deltaTime * m_rangeSpeed);
		};
	}

	public void RefreshCurrentRoadMaterial ()
	{
		SkinData sData = m_skinPool.m_skingDatas.Where (c => c.m_skinID == m_currentId).FirstOrDefault ();
		if (sData == null) {
			return;
		}
		Color toColor = sData.m_currentRoadColor;
		m_currentRoadUpdate = () => {
			m_skinPool.m_baseCurrentRoad.color = Color.Lerp (m_skinPool.m_baseCurrentRoad.color, toColor, Time.deltaTime * m_rangeSpeed);
		};
	}

	public void RefreshCurrentMedium ()
	{
		SkinData sData = m_skinPool.m_skingDatas.Where (c => c.m_skinID == m_currentId).FirstOrDefault ();
		if (sData == null || sData.m_mediumPrefab == null) {
			return;
		}
		// The previous medium is destroyed first, so the tracked instance is replaced rather than
		// stacked.
		if (m_medium != null) {
			GameObject.Destroy (m_medium);
		}
		GameObject medium = GameObject.Instantiate (sData.m_mediumPrefab);
		medium.transform.parent = Camera.main.transform;

		// Placed 10 units along the camera's local forward axis and tilted -90 degrees about x.
		medium.transform.localPosition = new Vector3 (0, 0, 10);
		medium.transform.localRotation = Quaternion.Euler (-90, 0, 0);
		m_medium = medium;
	}


	public void RefreshCurrentRoad (GameObject currentRoad)
	{
		if (currentRoad == null) {
			return;
		}
		// Only the first child renderer found gets the current-road material.
		Renderer rend = currentRoad.GetComponentInChildren<Renderer> ();
		rend.material = m_skinPool.m_baseCurrentRoad;
	}

	public void RefreshLoadRoad (GameObject loadRoad)
	{
		if (loadRoad == null) {
			return;
		}
		Renderer rend = loadRoad.GetComponentInChildren<Renderer> ();
		rend.material = m_skinPool.m_baseRoad;
	}
}

/*
 * Holds two public GameObject references and has no behavior of its own.
 */
using UnityEngine;
public class Roads
{
	public GameObject m_currentRoad;
    public GameObject m_loadRoad;
	
}

/*
 * Keeps an endless track by recycling a small pool of map segments along the z axis and filling
 * each with a track group prefab chosen for the current wave. initMap builds the pool, and RunMap
 * moves the front segment behind the last one and refills it through PlaceObstacles.
 * PlaceObstacles tracks which wave is active and how many groups it has produced, and moves to the
 * next wave ID once that count is reached. A cursor over every created track group hands out
 * tracks in creation order. clearMap destroys everything and resets the wave, the counter and the
 * cursor.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using LocalModels.Bean;

[System.Serializable]
public class MapController
{

    /// <summary>
    /// Segments are kept in z order, so index 0 is always the front one that RunMap recycles.
    /// </summary>
    private List<GameObject> m_maps = new List<GameObject>(); //保存物体的集合  


    /// <summary>
    /// Entries are appended by PlaceObstacles and removed only by clearMap, so m_mapIndex keeps
    /// counting across recycled segments.
    /// </summary>
    private List<GameObject> m_TrackGroupList = new List<GameObject>(); //保存TrackGroup的集合  

    private int m_loopNum = 2; //使用2个就達成無限地圖了呢

    //保存障碍物的对象，Key:组里的对象 Value:障碍物的列表
    private Dictionary<GameObject, List<GameObject>> obstacleDic = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>
    /// This is the z spacing between segments, so with two segments the first sits at 0 and the
    /// second at 24.
    /// </summary>
    public static int m_everyTrackGroupLength = 24;

    public Tracklink_wave curCreateWave;

    /// <summary>
    /// Counts how many groups have been created from curCreateWave.
    /// </summary>
    private int createObstacleNum = 0;

    /// <summary>
    /// m_mapIndex indexes m_TrackGroupList, and m_trackIndex is the track inside that group.
    /// </summary>
    private int m_mapIndex = 0;  //初始化从0開始
    private int m_trackIndex = 0;   //初始化从0開始

    public void clearMap()
    {
        foreach (var key in obstacleDic.Keys)
        {
            List<GameObject> obstacleList = obstacleDic[key];
            foreach (var obstacle in obstacleList)
            {
                GameObject.Destroy(obstacle);
            }
            GameObject.Destroy(key);
        }

        obstacleDic.Clear();
        obstacleDic = new Dictionary<GameObject, List<GameObject>>();

        foreach (var trackGroup in m_TrackGroupList)
        {
            GameObject.Destroy(trackGroup);
        }
        m_TrackGroupList.Clear();


        foreach (var map in m_maps)
        {
            if (map != null)
            {
                GameObject.Destroy(map);
            }
        }
        m_maps.Clear();
        m_maps = new List<GameObject>();

        //重生成
        var skinManager = Singleton<SkinManager>.GetSingleton();
        skinManager.Refresh();




        curCreateWave = null;
        createObstacleNum = 0;

        m_mapIndex = 0;
        m_trackIndex = 0;
    }

    public void initMap(GameObject parentGame)
    {

        for (int i = 0; i < m_loopNum; i++)
        {
            GameObject mapSegment = new GameObject("testA");
            mapSegment.transform.parent = parentGame.transform;
            // Uses the current count before adding, so the segments land at z 0, 24, and so on.
            mapSegment.transform.localPosition = new Vector3(0, 0, m_maps.Count * m_everyTrackGroupLength);
            m_maps.Add(mapSegment);

            PlaceObstacles(mapSegment);
        }

    }

    private GameObject createObject(string _path, GameObject _parent, Vector3 _position)
    {
        GameObject prefab = ResourcesManager.Load<GameObject>(_path);
        GameObject instance = GameObject.Instantiate<GameObject>(prefab);

        instance.transform.parent = _parent.transform;
        instance.transform.localPosition = _position;

        return instance;
    }

    public void RunMap()
    {
        if (m_maps.Count > 0)
        {
            GameObject frontMapObj = m_maps[0];
            m_maps.RemoveAt(0);   //删除第一个map

            // Needs at least one segment left after the removal. For example, with segments at 0
            // and 24, the front one moves to 24 + 24 = 48.
            frontMapObj.transform.localPosition = new Vector3(0, 0, m_maps[m_maps.Count - 1].transform.localPosition.z + m_everyTrackGroupLength);
            m_maps.Add(frontMapObj);

            PlaceObstacles(frontMapObj);
        }
    }

    //放置遊戲物件的地方: parentGameObject 為父節點
    public void PlaceObstacles(GameObject parentGameObject)
    {
        // A recycled segment's previous group is destroyed before a new one is placed.
        if (obstacleDic.ContainsKey(parentGameObject))
        {
            var obslist = obstacleDic[parentGameObject];

            foreach (var obj in obslist)
            {
                GameObject.Destroy(obj);
            }
            obslist.Clear();
        }

        // The first wave is wave 1 during the guide, otherwise the configured GameId.
        if (curCreateWave == null)
        {
            if (GetGameDataModule().IsGuide())
            {
                curCreateWave = GetGameDataModule().getWaveById(1);
            }
            else
            {
                curCreateWave = GetGameDataModule().getWaveById(GetGameDataModule().getConfigData().GameId);
            }
        }
        else if (createObstacleNum == curCreateWave.obstacleGroupNum)
        {
            // Once the wave has produced obstacleGroupNum groups, the counter restarts and the
            // wave with the next ID is loaded.
            createObstacleNum = 0;
            GetGameDataModule().clearCurGroupId();
           
            var curIndex = curCreateWave.ID + 1;
            curCreateWave = GetGameDataModule().getWaveById(curIndex);
        }
      
        // With obstacleGroupNum 3, calls one to three use this wave and the fourth switches.
        createObstacleNum++;

        var groupId = GetGameDataModule().getRandomGroupId(curCreateWave);

        GameObject go = createObject("Prefab/Map/TrackGroups/TrackPoints" + groupId, parentGameObject, Vector3.zero);

        var skinManager = Singleton<SkinManager>.GetSingleton();
        skinManager.RefreshInstScene(go);


        //轨道组
        TrackGroupBehaviourScript trackScript = go.AddComponent<TrackGroupBehaviourScript>();
        trackScript.TrackData = curCreateWave;

        m_TrackGroupList.Add(go);

        var obsList = new List<GameObject>();
        obsList.Add(go);

        // Overwrites the entry, so each segment maps only to its latest group.
        obstacleDic[parentGameObject] = obsList;
          
    }


    //放置引导的地方: parentGameObject 为父节点
    public void GuidePlaceObstacles(GameObject parentGameObject)
    {
        // Unlike PlaceObstacles, this destroys no previous entry and adds nothing to
        // m_TrackGroupList, so the track cursor never reaches this group.
        GameObject go = createObject("Prefab/Map/point/PointGroup0", parentGameObject, Vector3.zero);
        var obsList = new List<GameObject>();
        obsList.Add(go);
        obstacleDic[parentGameObject] = obsList;

      
    }

    public GameObject GetTrackByIndex()
    {
        // Returns the track at the cursor, then advances. A group with 3 tracks yields indices 0,
        // 1, 2 before the cursor moves to the next group.
        var script = m_TrackGroupList[m_mapIndex].GetComponent<TrackGroupBehaviourScript>();
        GameObject track = script.GetTrackByIndex(m_trackIndex);

        //判斷這個 TrackGroup 是否走完了
        if (m_trackIndex + 1 < script.TrackDic.Count)   //没走完的話就换下一个轨道
        {
            m_trackIndex++;
        }
        else  //否則这个TrackGroup玩了,换下一个TrackGroup
        {
            m_mapIndex++;
            m_trackIndex = 0;
        }

        return track;
    }

    //獲取下一個軌道的段線位置
    public Vector3 GetNextTrackPosition()
    {
        // Reads the cursor without advancing it, so after GetTrackByIndex this gives the following
        // track.
        var script = m_TrackGroupList[m_mapIndex].GetComponent<TrackGroupBehaviourScript>();
        var pos = script.GetTrackByIndex(m_trackIndex).transform.localPosition;

       

        return pos;
    }

    public Vector3 GetNextTrackFirstPoint()
    {
        var script = m_TrackGroupList[m_mapIndex].GetComponent<TrackGroupBehaviourScript>();
        // wps are the DOTweenPath waypoints, and the first one is where that track starts.
        var wps = script.GetTrackByIndex(m_trackIndex).GetComponent<DG.Tweening.DOTweenPath>().wps;

        return wps[0];
    }

    public GameController getGameController()
    {
        return Singleton<GameApp>.GetSingleton().GetState<GameState>(StateNames.GameState).GetGameController;
    }

    

    public GameDataModule GetGameDataModule()
    {
        return Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
    }

}

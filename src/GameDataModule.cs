/*
 * Holds per-run game state (level, distance, current obstacle group) and persists records, guide
 * status, play count and remaining balls in PlayerPrefs. The Distance, Lev and Guide_HandleNum
 * setters, plus SetRemainBalls, dispatch events through the EventSystem singleton so listeners can
 * refresh. Wave lookup reads the first Tracklink_config entry and the Tracklink_wave table from
 * the LocalModelManager, and clamps requested ids to a cap. getRandomGroupId keeps its last pick
 * in CurGroupId so the next call avoids repeating it.
 */
using LocalModels.Bean;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameDataModule : EventObserver, DataModule, Module
{
    private int m_lev = 1;
    public int m_GuideTimes = 5;
    public static int m_addBalls = 5;

    public int CurGroupId;
    private int m_distance;
    public int Distance
    {
        get { return m_distance; }
        set
        {
            m_distance = value;
            // The event fires on every assignment, even when the value is unchanged.
            Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVEN_UPDATE_PROGRESSBAR_DISTANCE));//通知更新距离信息
        }
    }
    public int Lev
    {
        get { return m_lev; }
        set
        {
            m_lev = value;
            Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVENT_AFTER_LEV_UPDATE));//通知更新关卡信息
        }
    }

    public Vector3 ScreenWorld_minPoint
    {
        get
        {
            // Screen point (0,0) is the bottom-left corner; together with the max point below, the
            // two span the screen width along its bottom edge.
            return Camera.main.ScreenToWorldPoint(Vector3.zero);
        }
    }
    public Vector3 ScreenWorld_maxPoint {
        get
        {
            return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
        }
    }

    private List<string> m_trackEffectList;
    public List<string> TrackEffectList { 
        get{
            // Built once on first access, with 16 names; the same list instance is returned
            // afterwards, so changes made by callers persist.
            if (m_trackEffectList == null)
            {
                m_trackEffectList = new List<string>();
                m_trackEffectList.Add("Track01");
                m_trackEffectList.Add("Track02");
                m_trackEffectList.Add("Track03");
                m_trackEffectList.Add("Track04");
                m_trackEffectList.Add("Track05");
                m_trackEffectList.Add("Track06");
                m_trackEffectList.Add("Track07");
                m_trackEffectList.Add("Track08");
                m_trackEffectList.Add("Track09");
                m_trackEffectList.Add("Track10");
                m_trackEffectList.Add("Track11");
                m_trackEffectList.Add("Track12");
                m_trackEffectList.Add("Track13");
                m_trackEffectList.Add("Track14");
                m_trackEffectList.Add("Track15");
                m_trackEffectList.Add("Track17");
            }
            return m_trackEffectList; 
        } 
    }

    private int m_Guide_HandleNum;
    public int Guide_HandleNum
    {
        get { return m_Guide_HandleNum; }
        set
        {
            m_Guide_HandleNum = value;
            // The check is strictly greater: with the default 5, setting 6 or more dispatches the
            // end event, and each further set above 5 dispatches it again.
            if (m_Guide_HandleNum> m_GuideTimes)
            {
                Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVEN_SUCCESS_END));
            }
        }
    }

    public string GetName()
    {
        return DataNames.GameDataModule;
    }
    public void SubscribeEvents(EventSystem eventSystem)
    {
        
    }
    public void HandleEvent(EventObject eventObject)
    {
        int id = eventObject.m_eventId;
        switch (id)
        {
            default:
                break;
        }
    }

    public bool SaveEndDistance() {
        // The record is read before anything is written, and the last distance is saved whether or
        // not a record is set.
        int historyDistance = getHistoryDistance();
        SaveLastDistance();
        // A tie does not overwrite the record: with a stored 120, a distance of 150 stores 150 and
        // returns true, while 120 returns false.
        if (m_distance > historyDistance)
        {
            PlayerPrefs.SetInt("playDistance", m_distance);
            return true;
        }
        return false;
    }

    public int getHistoryDistance ()
    {
        return PlayerPrefs.GetInt ("playDistance", 0);
    }

    public void SaveLastDistance() 
    {
        PlayerPrefs.SetInt("lastDistance", m_distance);
    }
    public int GetLastDistance()
    {
        return PlayerPrefs.GetInt("lastDistance", 0);
    }


    public bool IsGuide() 
    {
        // Reads as guide mode until saveGuide writes 1.
        return PlayerPrefs.GetInt ("isGuide", 0) == 0;
    }
    public void saveGuide()
    {
        PlayerPrefs.SetInt ("isGuide", 1);
    }

    public void SetPlayTimes ()
    {
        PlayerPrefs.SetInt ("playTimes", GetPlayTimes () + 1);
    }
    public int GetPlayTimes ()
    {
        return PlayerPrefs.GetInt ("playTimes", 0);
    }

    public void SetRemainBalls (int num)
    {
        int remain = GetRemainBalls ();
        int temp = 0;
        // A withdrawal larger than the balance stores 0 instead of a negative count: remain 3 with
        // num -5 stores 0, while remain 3 with num 2 stores 5.
        if ((num < 0 && (remain + num) >= 0) || num > 0)
        {
            temp = remain + num;
        }
        PlayerPrefs.SetInt("RemainBalls", temp);
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVEN_UPDATE_REMAINBALLS));//数值改变通知
    }


    public int GetRemainBalls ()
    {
        return PlayerPrefs.GetInt("RemainBalls", 0);
    }

    public Tracklink_config getConfigData() 
    {
        return Singleton <LocalModels.LocalModelManager>.GetSingleton ().GetTracklink_configModelInstance ().GetElementById (1);
    }

    public Tracklink_wave getWaveById (int id)
    {
        int maxId = 0;
        // In guide mode the cap is one below the configured GameId; otherwise it is the wave
        // table's element count.
        if (IsGuide())
        {
            maxId = getConfigData().GameId - 1;
        }
        else {
            maxId = Singleton <LocalModels.LocalModelManager>.GetSingleton ().GetTracklink_waveModelInstance ().GetAllElements ().Count;
        }
        Tracklink_wave resultWave;
        // Ids above the cap fall back to the cap: in guide mode with GameId 4, maxId is 3, so a
        // request for id 7 returns wave 3.
        if (id <= maxId) 
        {
            resultWave = Singleton <LocalModels.LocalModelManager>.GetSingleton ().GetTracklink_waveModelInstance ().GetElementById (id);
        } else {
            resultWave = Singleton <LocalModels.LocalModelManager>.GetSingleton ().GetTracklink_waveModelInstance ().GetElementById (maxId);
        }
        return resultWave;
    }

    //随机获取障碍组Id（不与当前组重复）
    public int getRandomGroupId (Tracklink_wave wave)
    {
        // Ids are comma-separated integers, and int.Parse throws on anything else. Only the first
        // entry equal to CurGroupId is removed, and none when it is the only entry.
        List<string> groupIds = wave.obstacleRandomGroup.Split(',').ToList();
        for (int i = 0; i < groupIds.Count; i ++) {
            if (groupIds.Count > 1 && int.Parse (groupIds[i]) == CurGroupId) 
            {
                groupIds.RemoveAt (i);
                break;
            }
        }
        // With "3,7,9" and CurGroupId 7, the "7" is removed and the pick is made between 3 and 9.
        int index = UnityEngine.Random.Range(0, groupIds.Count);
        CurGroupId = int.Parse(groupIds[index]);
        return CurGroupId;
    }
    public void clearCurGroupId()
    {
        // After this reset, the next getRandomGroupId call excludes an entry only if it equals 0.
        CurGroupId = 0;
    }

    public void clear ()
    {
        // Assigns the field directly, bypassing the Lev setter, so no level update event is
        // dispatched.
        m_lev = 1;
    }
}

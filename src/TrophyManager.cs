/*
 * Reveals trophy objects keyed by stage index. After sorting by key, a trophy is shown if every
 * stage from the previous trophy's key up to, but not including, its own key is at least Cleared.
 * The sheet is shown once any trophy appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrophyManager : MonoBehaviour
{
    [System.Serializable]
    public class SFDictionary : AdvancedInspector.UDictionary<int, GameObject> { }

    public SFDictionary trophies = new SFDictionary();
    public GameObject sheet;

    private void Awake()
    {
        List<KeyValuePair<int, GameObject>> pairs = IEnumerator2List(trophies.GetEnumerator());
        pairs.Sort((KeyValuePair<int, GameObject> a, KeyValuePair<int, GameObject> b) =>
        {
            return a.Key - b.Key;
        });
        int appearTrophy = 0;
        int lastKey = 0;
        foreach(KeyValuePair<int, GameObject> pair in pairs)
        {
            bool result = true;
            // For example, keys 10 and 20 check stages 0 to 9 for the first trophy and 10 to 19
            // for the second. The break stops checking at the first stage that is not cleared.
            for (int key = lastKey; key < pair.Key; key++)
            {
                if (!result)
                    break;
                GameDataManager.GameData.FindStageData(key, (StageData sd) =>
                {
                    result = sd.StageState >= StageState.Cleared;
                });
            }
            if (result)
            {
                pair.Value.SetActive(true);
                appearTrophy++;
            }
            lastKey = pair.Key;
        }
        if(appearTrophy > 0)
        {
            sheet.SetActive(true);
        }
    }
    public List<T> IEnumerator2List<T>(IEnumerator<T> e)
    {
        List<T> list = new List<T>();
        while (e.MoveNext())
        {
            list.Add(e.Current);
        }
        return list;
    }
}

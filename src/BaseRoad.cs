/*
 * One road segment: it reports where the next segment should be placed and shows exactly one of
 * its map objects.
 */
using UnityEngine;
using PathologicalGames;

public class BaseRoad : MonoBehaviour
{
    public Transform transCreatePos;        // 下一个基础路段创建点
    public GameObject[] objMapObj;          // 地图物体

    public Vector3 GetNextCreateBaseRoadPos()
    {
        return transCreatePos.position;
    }

    public void ShowMapObj(int nIndex)
    {
        // Every map object is hidden first so only nIndex stays visible; nIndex must be within the
        // array.
        for(int i=0;i< objMapObj.Length;i++)
        {
            objMapObj[i].SetActive(false);
        }
        objMapObj[nIndex].SetActive(true);
    }
}

/*
 * Builds an endlessly scrolling level around the camera out of pooled pieces: base road, road
 * decorations, two background layers, distance markers every 500 units and a best-score marker.
 * InitAll must run first; it resets all cursors and lists, spawns the first batch, colors it
 * directly, then starts a cleanup that repeats every half second. FixedUpdate then spawns each
 * kind of piece whenever the camera nears that kind's next spawn x, and the cleanup despawns far
 * pieces behind it. Every few base-road batches an x position is queued; when the camera passes
 * it, all tracked pieces and the sky tween to a new hue.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class MapManager : MonoBehaviour {
    public static MapManager _instance;
    

    /// <summary>
    /// Horizontal spacing between decoration pieces; the two BGL values play the same role for
    /// their layers.
    /// </summary>
    public float fCreateMapObjX;
    public float fCreateBGL3X;
    public float fCreateBGL2X;
    /// <summary>
    /// A road or decoration piece behind the camera is despawned once it is farther than this; the
    /// back layers and meter markers use fixed limits instead.
    /// </summary>
    public float fDelOldMapObjDistance;
    /// <summary>
    /// Base-road count after which a new tree hue, decoration index and color-change point are
    /// chosen; it is checked after each batch of three.
    /// </summary>
    public int nChangeMapObjCreateNum;

    /// <summary>
    /// ChangeMapColor reads indices 0 to 4, so this palette needs at least five entries.
    /// </summary>
    public Color[] colorMap = new Color[5];
    /// <summary>
    /// Converted to hues once in Awake and drawn from at random for tree tints.
    /// </summary>
    public Color[] colorTree;


    private int nMapColorIndex;
    /// <summary>
    /// Passed to ShowMapObj on each new base piece; it changes only when a color change is queued.
    /// </summary>
    private int nMapObjIndex;
    private int nCreateBaseRoadNum;
    /// <summary>
    /// Camera x positions at which the next hue change fires, consumed from the front.
    /// </summary>
    private List<float> lstfChangeColorPosX;
    private List<float> lstTreeColor;
    

    /// <summary>
    /// Current ground, tree, sky and back-layer hues, kept so pieces spawned later can be tinted to
    /// match.
    /// </summary>
    [HideInInspector]
    public float fColorH, fS, fV, fTreeColorH;
    [HideInInspector]
    public float fSkyH, fBG2H, fBG3H;


    /// <summary>
    /// While true, new pieces skip the color tween because StartSetMapColors colors the whole first
    /// batch directly.
    /// </summary>
    private bool bNewStart = true;


    /// <summary>
    /// Saved best distance; reset to 0 once the camera passes it so the record effect plays once.
    /// </summary>
    private float fBestMeters;

    /// <summary>
    /// Next spawn x for each kind of piece; each creator advances only its own cursor.
    /// </summary>
    private Vector3 vecCreateBaseRoadPos, vecCreateRoadObjPos, vecCreateBGL2Pos, vecCreateBGL3Pos,vecCreateShowMetersPos;
    private List<Transform> lstMapObjs, lstBGL2Objs, lstBGL3Objs,lstShowMeters;
    /// <summary>
    /// Scratch reference to the latest spawn; StartCreateMap reads it after its loop to reach the
    /// last base piece.
    /// </summary>
    private Transform transTemp;
    private Transform transTemp2;
	
	

    private void Awake()
    {
        _instance = this;
        lstfChangeColorPosX = new List<float>();
        lstTreeColor = new List<float>();
        lstMapObjs = new List<Transform>();
        lstBGL2Objs = new List<Transform>();
        lstBGL3Objs = new List<Transform>();
        lstShowMeters = new List<Transform>();

        for (int i = 0; i < colorTree.Length; i++)
        {
            // fColorH serves as scratch here and is overwritten in InitAll.
            Color.RGBToHSV(colorTree[i], out fColorH, out fS, out fV);
            lstTreeColor.Add(fColorH);
        }
    }
    void Start ()
    {
		
	}


    public void InitAll()
    {
        fBestMeters = 0;
        fTreeColorH = lstTreeColor[UnityEngine.Random.Range(0, lstTreeColor.Count)];
        lstfChangeColorPosX.Clear();
        bNewStart = true;
        nCreateBaseRoadNum = 0;
        nMapObjIndex = 0;
        nMapColorIndex = 0;
        Color.RGBToHSV(colorMap[nMapColorIndex], out fColorH, out fS, out fV);
        lstMapObjs.Clear();
        lstBGL2Objs.Clear();
        lstBGL3Objs.Clear();
        lstShowMeters.Clear();
        // Road and decorations start at x -50, the back layers further left at -200 and -300, and
        // the first meter marker at 500.
        vecCreateBaseRoadPos = new Vector3(-50, 0, 0);
        vecCreateRoadObjPos = new Vector3(-50, 0, 0);
        vecCreateBGL2Pos = new Vector3(-200, 0, 0);
        vecCreateBGL3Pos = new Vector3(-300, 0, 0);
        vecCreateShowMetersPos = new Vector3(500, 0, 0);
        // Order matters: everything is spawned while bNewStart is true, StartSetMapColors then
        // colors every tracked piece at once, and only after that is the flag cleared so later
        // spawns tween instead.
        CreateShowBestMeters();
        StartCreateMap();
        CreateMapObjs();
        CreateBGL2();
        CreateBGL3();
        StartSetMapColors();
        // Cleanup starts at once and repeats every 0.5 seconds until MapGameOver cancels it.
        InvokeRepeating("DelOldObjs", 0, 0.5f);
        bNewStart = false;
    }


    private void FixedUpdate()
    {
        if (GameRunManager._instance.IsGameOverStopGame())
        {
            return;
        }

        // Each kind spawns once its cursor is within a fixed look-ahead of the camera x: 150 for
        // road and decorations, 400 and 600 for the back layers, 501 for meters. With the camera
        // at x 0 the marker at 500 spawns at once, since 0 + 501 >= 500. Each step adds at most
        // one batch per kind.
        if (Camera.main.transform.position.x + 150 >= vecCreateBaseRoadPos.x)
        {
            StartCreateMap();
        }
        if (Camera.main.transform.position.x + 150 >= vecCreateRoadObjPos.x)
        {
            CreateMapObjs();
        }
        if (Camera.main.transform.position.x + 400 >= vecCreateBGL2Pos.x)
        {
            CreateBGL2();
        }
        if (Camera.main.transform.position.x + 600 >= vecCreateBGL3Pos.x)
        {
            CreateBGL3();
        }
        if (Camera.main.transform.position.x + 501 >= vecCreateShowMetersPos.x)
        {
            CreateShowMeters();
        }

        // A value of 0 means no record or a record already passed, which limits the effect to one
        // play.
        if (fBestMeters > 0)
        {
            if (Camera.main.transform.position.x > fBestMeters)
            {
                fBestMeters = 0;
                PlayUI._instance.PlayFarBestScoreEFX();
            }
        }

        // Only the front entry is checked, so at most one hue change fires per step.
        if (lstfChangeColorPosX.Count > 0)
        {
            if (CameraFllowX._instance.transform.position.x >= lstfChangeColorPosX[0])
            {
                lstfChangeColorPosX.RemoveAt(0);
                ChangeMapColor();
            }
        }
    }


    private void StartSetMapColors()
    {
        // The sky hue lies within 0.3 of the ground hue on either side. Both branches put BG2
        // about a third and BG3 about two thirds of the way from ground to sky: ground 0.5 and sky
        // 0.8 give BG2 0.599 and BG3 0.698; ground 0.5 and sky 0.2 give BG2 0.398 and BG3 0.299.
        fSkyH = fColorH + UnityEngine.Random.Range(-0.3f, 0.3f);
        if (fSkyH > fColorH)
        {
            fBG2H = fColorH + (fSkyH - fColorH) * 0.33f;
            fBG3H = fColorH + (fSkyH - fColorH) * 0.66f;
        }
        else
        {
            fBG2H = fSkyH + (fColorH - fSkyH) * 0.66f;
            fBG3H = fSkyH + (fColorH - fSkyH) * 0.33f;
        }
        
        // Direct assignment with no tween, for the first batch only.
        for (int i = 0; i < lstMapObjs.Count; i++)
        {
            lstMapObjs[i].GetComponent<RoadColor>().SetStartColor(fColorH);
        }
        for (int i = 0; i < lstBGL2Objs.Count; i++)
        {
            lstBGL2Objs[i].GetComponent<RoadColor>().SetStartColor(fBG2H);
        }
        for (int i = 0; i < lstBGL3Objs.Count; i++)
        {
            lstBGL3Objs[i].GetComponent<RoadColor>().SetStartColor(fBG3H);
        }
        // The sky is clamped to 0 to 1 only after the back-layer hues are derived, so those use
        // the unclamped value: ground 0.9 and sky 1.1 give BG3 1.032 while the sky becomes 1.
        if (fSkyH < 0)
        {
            fSkyH = 0;
        }
        if (fSkyH > 1)
        {
            fSkyH = 1;
        }
        SkyColor._instance.SetStartColor(fSkyH);
    }


    private void ChangeMapColor()
    {
        // The int overload excludes 5, so one of entries 0 to 4 is chosen, possibly the current
        // one again.
        nMapColorIndex = UnityEngine.Random.Range(0, 5);
        Color.RGBToHSV(colorMap[nMapColorIndex], out fColorH, out fS, out fV);
        fSkyH = fColorH + UnityEngine.Random.Range(-0.3f, 0.3f);
        if (fSkyH > fColorH)
        {
            fBG2H = fColorH + (fSkyH - fColorH) * 0.33f;
            fBG3H = fColorH + (fSkyH - fColorH) * 0.66f;
        }
        else
        {
            fBG2H = fSkyH + (fColorH - fSkyH) * 0.66f;
            fBG3H = fSkyH + (fColorH - fSkyH) * 0.33f;
        }


        // Same hue split as StartSetMapColors, but every tracked piece tweens via ChangeColor.
        for (int i = 0; i < lstMapObjs.Count; i++)
        {
            lstMapObjs[i].GetComponent<RoadColor>().ChangeColor(fColorH);
        }
        for (int i = 0; i < lstBGL2Objs.Count; i++)
        {
            lstBGL2Objs[i].GetComponent<RoadColor>().ChangeColor(fBG2H);
        }
        for (int i = 0; i < lstBGL3Objs.Count; i++)
        {
            lstBGL3Objs[i].GetComponent<RoadColor>().ChangeColor(fBG3H);
        }
        if (fSkyH < 0)
        {
            fSkyH = 0;
        }
        if (fSkyH > 1)
        {
            fSkyH = 1;
        }
        SkyColor._instance.ChangeColor(fSkyH);
    }


    private void StartCreateMap()
    {
        // Three base pieces per call, each placed where the previous piece reports the next one
        // should go.
        for (int i = 0; i < 3; i++)
        {
            nCreateBaseRoadNum++;
            transTemp = PoolsManager.POOL_OBJS.Spawn(PoolNames.strBaseMap, vecCreateBaseRoadPos, Quaternion.identity);
            vecCreateBaseRoadPos = transTemp.GetComponent<BaseRoad>().GetNextCreateBaseRoadPos();
            transTemp.GetComponent<BaseRoad>().ShowMapObj(nMapObjIndex);
            transTemp.GetComponent<RoadColor>().SetTreeColor(fTreeColorH);
            if (!bNewStart)
            {
                transTemp.GetComponent<RoadColor>().ChangeColor(fColorH);
            }
            lstMapObjs.Add(transTemp);
        }
        
        // The counter rises by three per call, so with nChangeMapObjCreateNum 10 this fires on the
        // fourth call at 12 and resets to 0, dropping the overshoot.
        if (nCreateBaseRoadNum >= nChangeMapObjCreateNum)
        {
            fTreeColorH = lstTreeColor[UnityEngine.Random.Range(0, lstTreeColor.Count)];
            nCreateBaseRoadNum = 0;
            // The hue change is queued 20 units past the main sprite of this batch's last piece;
            // the new tree hue and decoration index apply from the next batch on.
            lstfChangeColorPosX.Add(transTemp.GetComponent<RoadColor>().sprMain.transform.position.x + 20);
            nMapObjIndex = UnityEngine.Random.Range(0, 5);
        }
    }
    private void CreateMapObjs()
    {
        // Fifteen prefabs chosen at random from PoolNames.Maps, spaced by fCreateMapObjX; they
        // share lstMapObjs with the base road, so both are recolored and cleaned up together.
        for (int i = 0; i < 15; i++)
        {
            transTemp = PoolsManager.POOL_OBJS.Spawn(PoolNames.Maps[UnityEngine.Random.Range(0, PoolNames.Maps.Length)], vecCreateRoadObjPos, Quaternion.identity);
            vecCreateRoadObjPos.x += fCreateMapObjX;
            if (!bNewStart)
            {
                transTemp.GetComponent<RoadColor>().ChangeColor(fColorH);
            }
            lstMapObjs.Add(transTemp);
        }
    }
    private void CreateShowMeters()
    {
        transTemp = PoolsManager.POOL_OBJS.Spawn(PoolNames.ShowMeter, vecCreateShowMetersPos, Quaternion.identity);
        // The label is the cursor x as a whole number, so markers read 500m, 1000m and so on, with
        // one world unit shown as one meter.
        transTemp.GetComponent<ShowMeters>().SetTextAndLinePos(((long)vecCreateShowMetersPos.x).ToString() + "m", vecCreateShowMetersPos.x);
        vecCreateShowMetersPos.x += 500;
        lstShowMeters.Add(transTemp);
    }
    private void CreateShowBestMeters()
    {
        // The saved best score is a string parsed as a 64-bit integer, and a non-numeric string
        // makes Convert.ToInt64 throw; a value of 0 or less places no marker and leaves
        // fBestMeters at 0.
        if (Convert.ToInt64(DataManager._instance.userDatas.strBestScore) > 0)
        {
            fBestMeters = Convert.ToInt64(DataManager._instance.userDatas.strBestScore);
            Vector3 vecPos = new Vector3(Convert.ToInt64(DataManager._instance.userDatas.strBestScore), 0, 0);
            transTemp = PoolsManager.POOL_OBJS.Spawn(PoolNames.BestMeter, vecPos, Quaternion.identity);
            transTemp.GetComponent<ShowMeters>().SetTextAndLinePos("Best." + ((long)vecPos.x).ToString() + "m", vecPos.x);
            lstShowMeters.Add(transTemp);
        }
    }
    private void CreateBGL2()
    {
        for (int i = 0; i < 3; i++)
        {
            // Same pattern as CreateMapObjs for the middle back layer, three pieces per call.
            transTemp = PoolsManager.POOL_OBJS.Spawn(PoolNames.strBGL2, vecCreateBGL2Pos, Quaternion.identity);
            vecCreateBGL2Pos.x += fCreateBGL2X;
            if (!bNewStart)
            {
                transTemp.GetComponent<RoadColor>().ChangeColor(fBG2H);
            }
            lstBGL2Objs.Add(transTemp);
        }
        
    }
    private void CreateBGL3()
    {
        for (int i = 0; i < 3; i++)
        {
            transTemp = PoolsManager.POOL_OBJS.Spawn(PoolNames.strBGL3, vecCreateBGL3Pos, Quaternion.identity);
            vecCreateBGL3Pos.x += fCreateBGL3X;
            if (!bNewStart)
            {
                transTemp.GetComponent<RoadColor>().ChangeColor(fBG3H);
            }
            lstBGL3Objs.Add(transTemp);
        }
    }
    private void DelOldObjs()
    {
        // A piece is despawned only when it is both left of the camera and farther than the limit,
        // so pieces ahead are never removed however far away. Taking it out of the list too keeps
        // later color changes off pooled objects.
        for (int i = 0; i < lstMapObjs.Count; i++)
        {
            if (lstMapObjs[i].position.x < CameraFllowX._instance.transform.position.x && 
                Vector3.Distance(lstMapObjs[i].position, CameraFllowX._instance.transform.position) > fDelOldMapObjDistance)
            {
                transTemp2 = lstMapObjs[i];
                lstMapObjs.Remove(transTemp2);
                PoolsManager.POOL_OBJS.Despawn(transTemp2);
            }
        }

        for (int i = 0; i < lstBGL2Objs.Count; i++)
        {
            // The back layers use a fixed 600 limit and the meter markers 300.
            if (lstBGL2Objs[i].position.x < CameraFllowX._instance.transform.position.x &&
                Vector3.Distance(lstBGL2Objs[i].position, CameraFllowX._instance.transform.position) > 600)
            {
                transTemp2 = lstBGL2Objs[i];
                lstBGL2Objs.Remove(transTemp2);
                PoolsManager.POOL_OBJS.Despawn(transTemp2);
            }
        }

        for (int i = 0; i < lstBGL3Objs.Count; i++)
        {
            if (lstBGL3Objs[i].position.x < CameraFllowX._instance.transform.position.x &&
                Vector3.Distance(lstBGL3Objs[i].position, CameraFllowX._instance.transform.position) > 600)
            {
                transTemp2 = lstBGL3Objs[i];
                lstBGL3Objs.Remove(transTemp2);
                PoolsManager.POOL_OBJS.Despawn(transTemp2);
            }
        }
        for (int i = 0; i < lstShowMeters.Count; i++)
        {
            if (lstShowMeters[i].position.x < CameraFllowX._instance.transform.position.x &&
                Vector3.Distance(lstShowMeters[i].position, CameraFllowX._instance.transform.position) > 300)
            {
                transTemp2 = lstShowMeters[i];
                lstShowMeters.Remove(transTemp2);
                PoolsManager.POOL_OBJS.Despawn(transTemp2);
            }
        }
    }
    public void MapGameOver()
    {
        // Pairs with the InvokeRepeating in InitAll; spawning is halted separately by
        // FixedUpdate's early return.
        CancelInvoke("DelOldObjs");
    }

}

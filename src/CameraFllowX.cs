/*
 * Moves the camera rig toward the followed target on each physics step while the game runs. X only
 * moves forward with the target, and Y follows half the target's height, capped at fMaxY and never
 * below zero. The field of view widens as the rig rises. DOTween position shakes on the main
 * camera mark shots and explosions, and each shake resets the camera's local offset first. InitAll
 * restores the start position and the field of view captured in Awake.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class CameraFllowX : MonoBehaviour
{
    public static CameraFllowX _instance;

    public Transform transFllow;            // 跟随哪个物体
    public float fSpeed;                    // 速度  

    Vector2 vecPos;                         // 相机移动坐标

    Vector3 vecOrth;                        // 记录FOV坐标

    float fOldSize;                         // 旧的渲染大小
    float fNewSize;                         // 新的渲染大小
    float fMaxX;                            // 相机X坐标最大

    public float fMaxY;                     // 相机可移动Y坐标

    public float fShootSharkTime;           // 子弹抖动时间
    public float fShootSharkValue;          // 子弹抖动幅度
    public int nShootSharkNum;              // 子弹抖动次数

    public float fCameraSharkTime;          // 相机抖动时间
    public float fCameraSharkValue;         // 相机抖动幅度
    public int nCameraSharkNum;             // 相机抖动次数

    void Awake()
    {
        _instance = this;
        vecPos = Vector2.zero;           
        // The scene's starting field of view is kept as the base that InitAll and the zoom return
        // to.
        fOldSize = Camera.main.fieldOfView;
    }
    public void InitAll()
    {
        vecPos = Vector2.zero;
        transform.position = Vector3.zero;
        fMaxX = transform.position.x;
        Camera.main.fieldOfView = fOldSize;
        Camera.main.transform.localPosition = new Vector3(0, 0, -45);
    }

    void FixedUpdate()
    {
        // 如果游戏已经停止,不在继续渲染
        if (GameRunManager._instance.IsGameOverStopGame())
        {
            return;
        }

        // 相机跟随玩家X轴移动X距离
        if (transFllow.position.x > fMaxX)
        {
            // 如果玩家坐标大于摄像机坐标在进行移动,
            // 否则摄像机为初始状态
            if (transFllow.position.x > Camera.main.transform.position.x)
            {
                // Lerping by fSpeed times the frame delta eases the rig toward the target instead
                // of snapping to it.
                vecPos.x = Mathf.Lerp(vecPos.x, transFllow.position.x, fSpeed * Time.deltaTime);
            }         
        }
 
        // 跟随玩家Y 轴移动
        if ((transFllow.position.y / 2) >= fMaxY)
        {
            vecPos.y = Mathf.Lerp(vecPos.y, fMaxY, fSpeed * 5 * Time.deltaTime);
        }
        else
        {
            vecPos.y = Mathf.Lerp(vecPos.y, transFllow.position.y / 2, fSpeed * 5 * Time.deltaTime);
        }
        if (vecPos.y <= 0)
        {
            vecPos.y = 0;
        }

        transform.position = vecPos;

        // Storing the new X makes it the threshold the target must pass on the next step, so the
        // rig never moves back.
        fMaxX = transform.position.x;

        // 计算FOV
        vecOrth.Set(transform.position.x, 0, 0);
        if (vecPos.y > 0)
        {
            // vecOrth keeps only X, so the magnitude is the rig's height alone; a height of 3 over
            // a base of 60 gives a field of view of 66.
            fNewSize = fOldSize + ((transform.position - vecOrth).magnitude * 2);
            Camera.main.fieldOfView = fNewSize;
        }
        else
        {
            if (Camera.main.fieldOfView != fOldSize)
            {
                Camera.main.fieldOfView = fOldSize;
            }
        }
    }
    public void ShootShakeCam()
    {
        Camera.main.transform.localPosition= new Vector3(0, 0, -45);
        // Running tweens are killed first so a new shake does not overlap an unfinished one.
        Camera.main.transform.DOKill();
        Camera.main.transform.DOShakePosition(fShootSharkTime, fShootSharkValue, nShootSharkNum, 90, false, true);
    }
    public void BoomShakeCam()
    {
        Camera.main.transform.localPosition = new Vector3(0, 0, -45);
        Camera.main.transform.DOKill();
        Camera.main.transform.DOShakePosition(fCameraSharkTime, fCameraSharkValue, nCameraSharkNum, 90, true, true);
    }
}

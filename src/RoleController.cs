/*
 * Drives the player's tank as a 2D physics body. InitAll parks it at (-10, 0) with gravity off,
 * rocking between 15 and 35 degrees. The first click starts the run, loads shot power and speed
 * limits, and turns gravity on. Each click fires an impulse along the barrel direction, clamps
 * velocity and spin, spends a bullet and spawns the shot effects. Touching a Map trigger starts a
 * random spin chain that alternates between InLandRndRotateOne and InLandRndRotateTwo. The run
 * ends when the bullets are gone and the body sleeps, or when the tank falls 2.5 units behind the
 * view's left edge.
 */
using UnityEngine;
using DG.Tweening;

public class RoleController : MonoBehaviour {

    public static RoleController _instance;
    public Rigidbody2D rigbody;
    public CapsuleCollider2D col;
    public Transform transShotPos;
    public Transform transBulletLookAt;

    /// <summary>
    /// fShotPower and fMaxPower are overwritten by LoadPowerAndWeightPower at the first click;
    /// fTorque, fMaxRotate and fInLandRotateSpeed are not set in code here.
    /// </summary>
    public float fShotPower;
    public float fTorque;
    public float fMaxPower;
    public float fMaxRotate;
    public float fInLandRotateSpeed;

    /// <summary>
    /// objTanks and transFirePos are parallel arrays indexed by the chosen tank.
    /// </summary>
    public GameObject[] objTanks;
    public Transform[] transFirePos;

    //extra
    public PhysicsMaterial2D phmTankGameing;
    public PhysicsMaterial2D phmTankStop;

    //private
    private Transform transNowFirePos;
    private Transform transPoolTempUse;
    /// <summary>
    /// Set once the last bullet is fired; from then on clicks are ignored and Update only waits for
    /// the body to come to rest.
    /// </summary>
    private bool bIsNoBullet;
    /// <summary>
    /// True once a spin chain has started for the current stay in a Map trigger, so the chain is
    /// not restarted every physics step.
    /// </summary>
    private bool bInLandRotate;
    private bool bIsStart;
    /// <summary>
    /// The first shot of a run uses stronger multipliers; see Update.
    /// </summary>
    private bool bIsFirstShot;
    private float fRotateAngle;
    /// <summary>
    /// The previous spin target, used to avoid picking the same one twice in a row.
    /// </summary>
    private float fLastRotateAngle;
    private int nChance;
    private Vector2 vecForce;
    private Vector2 vecMaxForce;
    private Vector3 vecOutPos;
    private Vector3 vecTemp;

    private void Awake()
    {
        _instance = this;

        // Instantiate gives this tank its own copies of both materials, so the bodies use these
        // copies rather than the assigned assets.
        phmTankGameing = Instantiate(phmTankGameing);
        phmTankStop = Instantiate(phmTankStop);
    }

    //----------------------------------
    public void InitAll()
    {
        bIsFirstShot = true;
        // Switches back to the in-play material on both the rigidbody and the collider, undoing
        // the stop material that a finished run leaves behind.
        rigbody.sharedMaterial = phmTankGameing;
        col.sharedMaterial = phmTankGameing;

        bIsNoBullet = false;
        bInLandRotate = false;
        bIsStart = false;
        // Leftover tweens are killed before repositioning, so a spin or rocking tween from the
        // last run cannot move the tank after the reset.
        transform.DOKill();
        rigbody.DOKill();
        transform.position = new Vector3(-10, 0, 0);
        transform.localEulerAngles = new Vector3(0, 0, 15);
        // Sleeping with gravity off holds the tank still until the first click sets gravity to 7.
        rigbody.Sleep();
        rigbody.gravityScale = 0;
        // Idle rocking from 15 to 35 degrees and back, looping until the first click kills it.
        transform.DORotate(new Vector3(0, 0, 35), 1f, RotateMode.Fast).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
        ShowChooseTank();
    }

    //----------------------------------
    public void LoadPowerAndWeightPower()
    {
        // Example: power level 40 gives 3 + 40 * 0.025 = 4, and weight level 50 gives 25 + 50 *
        // 2.2 = 135.
        fShotPower = 3f + PlayDatas.N_nPowerLevel * 0.025f;
        fMaxPower = 25f + PlayDatas.N_nWeightLevel * 2.2f;
        // The 250 cap applies before the per-tank bonus, so the final limit can exceed it: weight
        // level 110 gives 267, capped to 250, and a tank bonus of 4 then makes 257.
        if (fMaxPower > 250)
        {
            fMaxPower = 250;
        }
        fShotPower += PlayDatas._instance.nAddPowerLevel[PlayDatas.N_nChooseTankIndex] * 0.025f;
        fMaxPower += PlayDatas._instance.nMinusWeightLevel[PlayDatas.N_nChooseTankIndex] * 1.75f;
    }

    //----------------------------------
    void Update()
    {
        // Once GameRunManager reports the game stopped, no checks or shots run.
        if (GameRunManager._instance.IsGameOverStopGame())
        {
            return;
        }

        //UI
        if (UICamera.Raycast(Input.mousePosition))
        {
            // A press over NGUI widgets does not count as a shot; the whole frame is skipped,
            // including the out-of-view check below.
            return;
        }


        // Screen point (0, 0) at the camera's distance to the z = 0 plane gives the world position
        // of the view's bottom-left corner, so vecOutPos.x is the left edge of what the camera
        // sees.
        vecTemp.Set(0, 0, -Camera.main.transform.position.z);
        vecOutPos = Camera.main.ScreenToWorldPoint(vecTemp);

        //out game over
        if (transform.position.x < vecOutPos.x - 2.5f)
        {
            // Being more than 2.5 units left of that edge ends the run.
            RoleOutGameOver();
        }

        //play over
        if (bIsNoBullet)
        {
            // After the last shot the run ends only once physics puts the body to sleep, so the
            // tank finishes rolling first; the return keeps further clicks from firing.
            if (rigbody.IsSleeping())
            {
                rigbody.Sleep();
                rigbody.gravityScale = 0;
                transform.DOKill();
                rigbody.DOKill();
                GameRunManager._instance.GameOver();
            }
            return;
        }
        //Click
        if (Input.GetMouseButtonDown(0))
        {
            if (!bIsStart)
            {
                // On the first click of the run, power and limits are loaded and gravity replaces
                // the idle rocking tween.
                bIsStart = true;
                LoadPowerAndWeightPower();
                GameRunManager._instance.GameStart();
                transform.DOKill();
                rigbody.gravityScale = 7;
            }
            if (bInLandRotate)
            {
                bInLandRotate = false;
            }
            //head spin kill
            rigbody.DOKill();
            //head hit hurt bullet kill
            transform.DOKill();

            //Bullet Flying Range 
            if (bIsFirstShot)
            {
                // The aim is the vector from the tank to transShotPos, scaled by fShotPower.
                // Example: aim (1, 0.5) with power 4 gives (4, 2); the first shot makes it (6, 3)
                // and later shots (4.8, 0.9), so later shots push forward much more than up.
                vecForce = (transShotPos.position - transform.position) * fShotPower;
                vecForce.y *= 1.5f;
                vecForce.x *= 1.5f;
                bIsFirstShot = false;
            }
            else
            {
                vecForce = (transShotPos.position - transform.position) * fShotPower;
                vecForce.y *= 0.45f;
                vecForce.x *= 1.2f;
            }
            rigbody.AddForce(vecForce, ForceMode2D.Impulse);
            rigbody.AddTorque(-fTorque);
            // Velocity is clamped after the impulse, x to plus or minus 2 * fMaxPower and y to
            // plus or minus fMaxPower; with fMaxPower 135 these limits are 270 and 135.
            if (rigbody.velocity.x > fMaxPower * 2)
            {
                vecMaxForce = rigbody.velocity;
                vecMaxForce.x = fMaxPower * 2;
                rigbody.velocity = vecMaxForce;
            }
            if (rigbody.velocity.y > fMaxPower)
            {
                vecMaxForce = rigbody.velocity;
                vecMaxForce.y = fMaxPower;
                rigbody.velocity = vecMaxForce;
            }
            if (rigbody.velocity.x < -fMaxPower * 2)
            {
                vecMaxForce = rigbody.velocity;
                vecMaxForce.x = -fMaxPower * 2;
                rigbody.velocity = vecMaxForce;
            }
            if (rigbody.velocity.y < -fMaxPower)
            {
                vecMaxForce = rigbody.velocity;
                vecMaxForce.y = -fMaxPower;
                rigbody.velocity = vecMaxForce;
            }
            // Spin from the torque is clamped to plus or minus fMaxRotate.
            if (rigbody.angularVelocity > fMaxRotate)
            {
                rigbody.angularVelocity = fMaxRotate;
            }
            if (rigbody.angularVelocity < -fMaxRotate)
            {
                rigbody.angularVelocity = -fMaxRotate;
            }
            //----------------------
            PlayDatas.N_nBullet--;
            PlayUI._instance.ShowBullet();
            //Fire EFX
            ShowFireEFX();
            //camera shake
            CameraFllowX._instance.ShootShakeCam();

            AudioManager._instance.Spawn2DAudio(PoolNames.Audio_Shoot);

            // When the last bullet is spent, spin tweens stop and both rigidbody and collider
            // switch to the stop material; Update then waits for the body to sleep.
            if (PlayDatas.N_nBullet <= 0)
            {
                bIsNoBullet = true;
                rigbody.DOKill();
                transform.DOKill();
                rigbody.sharedMaterial = phmTankStop;
                col.sharedMaterial = phmTankStop;
            }
        }
    }

    //----------------------------------
    public void RoleOutGameOver()
    {
        rigbody.Sleep();
        rigbody.gravityScale = 0;
        transform.DOKill();
        rigbody.DOKill();
        GameRunManager._instance.GameOver();
    }

    //----------------------------------
    private void StartGame()
    {
        transform.DORotate(new Vector3(0, 0, 35), 1f, RotateMode.Fast).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
    }

    //----------------------------------
    void OnTriggerStay2D(Collider2D collision)
    {
        if (bIsNoBullet)
        {
            // After the last shot, contact with any trigger sets gravity to 4, because the tag is
            // not checked here.
            if (rigbody.gravityScale != 4)
            {
                rigbody.gravityScale = 4;
            }
            return;
        }

        if (collision.tag == "Map")
        {
            // The chain starts once per stay; the flag keeps later stay calls from restarting it
            // every step.
            if (!bInLandRotate)
            {
                // Physics spin is zeroed so that the tween alone decides the rotation.
                rigbody.angularVelocity = 0;
                bInLandRotate = true;
                InLandRndRotateOne();
            }
        }
    }

    //----------------------------------
    void OnTriggerExit2D(Collider2D collision)
    {
        if (bIsNoBullet)
        {
            return;
        }

        // Leaving any trigger clears the flag without stopping the running spin; the next Map stay
        // starts a new chain, and InLandRndRotateOne kills the old tween first.
        if (bInLandRotate)
        {
            bInLandRotate = false;
        }
    }

    //----------------------------------
    private void InLandRndRotateOne()
    {

        // Each of -180, -360, 180 and 360 has a 25 percent chance. If the pick equals
        // fLastRotateAngle, one of the other three is used instead: the first roll is under 33.3
        // for 0 to 33, which is 34 percent; otherwise a fresh roll under 66.6 takes 67 percent of
        // the rest, about 44 percent; the last option gets about 22 percent.
        nChance = Random.Range(0, 100);
        if (nChance < 25)
        {
            fRotateAngle = -180;
            if (fLastRotateAngle == -180)
            {
                if (Random.Range(0, 100) < 33.3f)
                {
                    fRotateAngle = -360;
                }
                else if (Random.Range(0, 100) < 66.6f)
                {
                    fRotateAngle = 180;
                }
                else
                {
                    fRotateAngle = 360;
                }
            }

            fLastRotateAngle = fRotateAngle;
        }
        else if (nChance < 50)
        {
            fRotateAngle = -360;
            if (fLastRotateAngle == -360)
            {
                if (Random.Range(0, 100) < 33.3f)
                {
                    fRotateAngle = -180;
                }
                else if (Random.Range(0, 100) < 66.6f)
                {
                    fRotateAngle = 180;
                }
                else
                {
                    fRotateAngle = 360;
                }
            }

            fLastRotateAngle = fRotateAngle;
        }
        else if (nChance < 75)
        {
            fRotateAngle = 180;
            if (fLastRotateAngle == 180)
            {
                if (Random.Range(0, 100) < 33.3f)
                {
                    fRotateAngle = -180;
                }
                else if (Random.Range(0, 100) < 66.6f)
                {
                    fRotateAngle = -360;
                }
                else
                {
                    fRotateAngle = 360;
                }
            }

            fLastRotateAngle = fRotateAngle;
        }
        else
        {
            fRotateAngle = 360;
            if (fLastRotateAngle == 360)
            {
                if (Random.Range(0, 100) < 33.3f)
                {
                    fRotateAngle = -360;
                }
                else if (Random.Range(0, 100) < 66.6f)
                {
                    fRotateAngle = 180;
                }
                else
                {
                    fRotateAngle = -180;
                }
            }

            fLastRotateAngle = fRotateAngle;
        }

        rigbody.DOKill();
        // Tweens the rigidbody's rotation to fRotateAngle at fInLandRotateSpeed, because
        // SetSpeedBased treats the second argument as a speed, then continues with
        // InLandRndRotateTwo; the two methods call each other until a DOKill.
        rigbody.DORotate(fRotateAngle, fInLandRotateSpeed).SetEase(Ease.Linear).SetSpeedBased().OnComplete(InLandRndRotateTwo);
    }

    //----------------------------------
    private void InLandRndRotateTwo()
    {
        // Uses the same choice as InLandRndRotateOne and shares fLastRotateAngle, so repeats are
        // avoided across the whole chain.
        nChance = Random.Range(0, 100);
        if (nChance < 25)
        {
            fRotateAngle = -180;
            if (fLastRotateAngle == -180)
            {
                if (Random.Range(0, 100) < 33.3f)
                {
                    fRotateAngle = -360;
                }
                else if (Random.Range(0, 100) < 66.6f)
                {
                    fRotateAngle = 180;
                }
                else
                {
                    fRotateAngle = 360;
                }
            }

            fLastRotateAngle = fRotateAngle;
        }
        else if (nChance < 50)
        {
            fRotateAngle = -360;
            if (fLastRotateAngle == -360)
            {
                if (Random.Range(0, 100) < 33.3f)
                {
                    fRotateAngle = -180;
                }
                else if (Random.Range(0, 100) < 66.6f)
                {
                    fRotateAngle = 180;
                }
                else
                {
                    fRotateAngle = 360;
                }
            }

            fLastRotateAngle = fRotateAngle;
        }
        else if (nChance < 75)
        {
            fRotateAngle = 180;
            if (fLastRotateAngle == 180)
            {
                if (Random.Range(0, 100) < 33.3f)
                {
                    fRotateAngle = -180;
                }
                else if (Random.Range(0, 100) < 66.6f)
                {
                    fRotateAngle = -360;
                }
                else
                {
                    fRotateAngle = 360;
                }
            }

            fLastRotateAngle = fRotateAngle;
        }
        else
        {
            fRotateAngle = 360;
            if (fLastRotateAngle == 360)
            {
                if (Random.Range(0, 100) < 33.3f)
                {
                    fRotateAngle = -360;
                }
                else if (Random.Range(0, 100) < 66.6f)
                {
                    fRotateAngle = 180;
                }
                else
                {
                    fRotateAngle = -180;
                }
            }

            fLastRotateAngle = fRotateAngle;
        }

        rigbody.DOKill();
        // Hands back to InLandRndRotateOne, closing the loop.
        rigbody.DORotate(fRotateAngle, fInLandRotateSpeed).SetEase(Ease.Linear).SetSpeedBased().OnComplete(InLandRndRotateOne);
    }

    //----------------------------------
    public void ShowChooseTank()
    {
        // Only the chosen tank's model stays active, and its fire point becomes the origin for
        // shot effects; an index outside either array throws.
        for (int i = 0; i < objTanks.Length; i++)
        {
            objTanks[i].SetActive(false);
        }
        objTanks[DataManager._instance.userDatas.nChooseTankIndex].SetActive(true);
        transNowFirePos = transFirePos[DataManager._instance.userDatas.nChooseTankIndex];
    }

    //----------------------------------
    private void ShowFireEFX()
    {
        // Muzzle effect and bullet are pooled by the chosen tank's index, read here from PlayDatas
        // rather than from the saved user data used in ShowChooseTank.
        transPoolTempUse = PoolsManager.POOL_OBJS.Spawn(PoolNames.strEFXShoot[PlayDatas.N_nChooseTankIndex], transNowFirePos.position, transNowFirePos.rotation);
        transPoolTempUse = PoolsManager.POOL_OBJS.Spawn(PoolNames.strBullet[PlayDatas.N_nChooseTankIndex], transNowFirePos.position, Quaternion.identity);
        // Only the bullet's transform is kept, and the bullet is sent toward transBulletLookAt.
        transPoolTempUse.GetComponent<Bullet>().SetFlyTarget(transBulletLookAt.position);
    }
}

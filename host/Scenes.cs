/*
 * Builds the Start, Play and Loading scenes in code. Register gives SceneManager a builder method
 * for each name, and Host.Start calls it before loading Start. Small helpers make a named
 * GameObject under a parent at a local x and y and attach one component, and each builder fills
 * the game scripts' fields with the objects just made. BuildPlay adds the managers, fills the
 * spawn pool with hidden prefabs, builds the tank and hands its transform to the camera follower,
 * then builds the UI. That UI hierarchy is what Host.Click matches paths against.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PathologicalGames;

/// <summary>
/// The scenes Start, Play and Loading, built in code as the editor would hold them: each object is named as the field
/// that holds it, array elements with their index. Art is blank: sprites are coloured, clips have a name and a length.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("Start", BuildStart);
        SceneManager.Register("Play", BuildPlay);
        SceneManager.Register("Loading", BuildLoading);
    }

    /// <summary>
    /// A null parent leaves the object at the scene root. The parent is set before localPosition so
    /// x and y are relative to the parent. z is always 0, so every object made here lies in its
    /// parent's z 0 plane.
    /// </summary>
    static GameObject Obj(string strName, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(strName);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(string strName, Transform parent, float x = 0, float y = 0) where T : Component, new()
    {
        return Obj(strName, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// Deactivates and returns the same object, so it can wrap another helper's result in one
    /// expression, as the game over fades do.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static UILabel Label(string strName, Transform parent, string strText = "")
    {
        UILabel lbl = Add<UILabel>(strName, parent);
        lbl.text = strText;
        return lbl;
    }

    static UISprite Sprite(string strName, Transform parent, string strSprite)
    {
        UISprite spr = Add<UISprite>(strName, parent);
        spr.spriteName = strSprite;
        return spr;
    }

    static ParticleSystem Effect(string strName, Transform parent)
    {
        ParticleSystem ps = Add<ParticleSystem>(strName, parent);
        ps.playOnAwake = false;
        return ps;
    }

    /// <summary>
    /// A tweener waits, disabled, until the code plays it.
    /// </summary>
    static T Tweener<T>(GameObject go, float fDuration) where T : UITweener, new()
    {
        T tw = go.AddComponent<T>();
        tw.duration = fDuration;
        tw.enabled = false;
        return tw;
    }

    static SpriteRenderer Art(string strName, Transform parent, float x, float y, Color color)
    {
        SpriteRenderer spr = Add<SpriteRenderer>(strName, parent, x, y);
        spr.color = color;
        return spr;
    }

    static void BuildStart()
    {
        Add<SceneGlobal>("SceneGlobal", null);
        Add<ADSManager>("ADSManager", null);
        Add<GoogleManager>("GoogleManager", null);
        Add<Share>("Share", null);
        Add<LoadRotate>("LoadRotate", null);
        Add<StartLoadedDel>("StartLoadedDel", null);
        Add<GameStartLoad>("GameStartLoad", null);
    }

    static void BuildLoading()
    {
        GameObject root = Obj("UIRoot", null);
        LoadingScene loading = Add<LoadingScene>("LoadingScene", root.transform);
        loading.lblLoading = Label("lblLoading", loading.transform, "Loading");
        Add<LoadRotate>("LoadRotate", root.transform);
    }

    static void BuildPlay()
    {
        CameraFllowX follow = Add<CameraFllowX>("CameraFllowX", null);
        Camera cam = Add<Camera>("Main Camera", follow.transform);
        // The camera is a child of the follower, so it moves with it, and it sits 45 units back in
        // z from the follower's origin.
        cam.transform.localPosition = new Vector3(0, 0, -45);
        // The MainCamera tag is what Camera.main finds, and Host.Look prints that camera's x.
        cam.tag = "MainCamera";
        cam.fieldOfView = 60;
        follow.fSpeed = 5;
        follow.fMaxY = 10;
        follow.fShootSharkTime = 0.2f;
        follow.fShootSharkValue = 0.3f;
        follow.nShootSharkNum = 10;
        follow.fCameraSharkTime = 0.3f;
        follow.fCameraSharkValue = 1;
        follow.nCameraSharkNum = 10;

        Add<GameRunManager>("GameRunManager", null);
        Add<DataManager>("DataManager", null).bUseEncData = false;
        PlayDatas datas = Add<PlayDatas>("PlayDatas", null);
        // Each of these five tables holds seven entries, as many as the tanks built in BuildTank
        // and the tank buttons in BuildMainUI.
        datas.nTankAddBullet = new int[] { 0, 1, 1, 2, 2, 3, 4 };
        datas.nAddPowerLevel = new int[] { 0, 4, 8, 12, 16, 20, 30 };
        datas.nMinusWeightLevel = new int[] { 0, 1, 2, 3, 4, 5, 6 };
        datas.nAddMoneyLevel = new int[] { 0, 1, 2, 3, 4, 5, 6 };
        datas.fUnlockTankMeters = new float[] { 0, 20, 150, 300, 600, 1000, 1500 };

        Add<PoolsManager>("PoolsManager", null);
        // The object is named PoolNames.POOL and BuildPool sets the same name as poolName, so
        // object and pool agree.
        BuildPool(Add<SpawnPool>(PoolNames.POOL, null));

        MapManager map = Add<MapManager>("MapManager", null);
        map.fCreateMapObjX = 10;
        map.fCreateBGL2X = 60;
        map.fCreateBGL3X = 90;
        map.fDelOldMapObjDistance = 120;
        map.nChangeMapObjCreateNum = 9;
        // The first map colour equals the colour the road prefab's sprMain starts with in
        // BuildPool.
        map.colorMap = new Color[] { new Color(0.45f, 0.75f, 0.3f), new Color(0.8f, 0.6f, 0.3f), new Color(0.3f, 0.6f, 0.8f), new Color(0.75f, 0.35f, 0.5f), new Color(0.6f, 0.55f, 0.8f) };
        map.colorTree = new Color[] { new Color(0.2f, 0.6f, 0.2f), new Color(0.8f, 0.5f, 0.1f), new Color(0.7f, 0.2f, 0.3f) };

        SkyColor sky = Add<SkyColor>("SkyColor", null);
        sky.sprMain = Art("sprMain", sky.transform, 0, 0, new Color(0.5f, 0.8f, 1));

        AudioManager audio = Add<AudioManager>("AudioManager", null);
        // Music and its AudioSource go on the AudioManager's own object, not on a child, with a
        // single 60-second clip named BGM.
        Music music = audio.gameObject.AddComponent<Music>();
        music.audioSource = audio.gameObject.AddComponent<AudioSource>();
        music.MUSIC = new AudioClip[] { new AudioClip { name = "BGM", length = 60 } };

        Add<LeaderboardManager>("LeaderboardManager", null);
        Add<UIManager>("UIManager", null);
        follow.transFllow = BuildTank().transform;
        BuildUI();
    }

    static void BuildPool(SpawnPool pool)
    {
        pool.poolName = PoolNames.POOL;
        // Each prefab is a new root object, made inactive before it is added to pool.prefabs. It
        // never becomes active here, so Host.Look, which searches active objects only, does not
        // list its parts.
        Transform prefab(string strName)
        {
            Transform t = Hidden(new GameObject(strName)).transform;
            pool.prefabs.Add(t);
            return t;
        }

        // A road piece is 20 long: solid ground below y -3 and a "Map" trigger from -5 to -1.
        Transform road = prefab(PoolNames.strBaseMap);
        BaseRoad baseRoad = road.gameObject.AddComponent<BaseRoad>();
        RoadColor roadColor = road.gameObject.AddComponent<RoadColor>();
        // transCreatePos sits at x 20, the far end of the 20-long piece.
        baseRoad.transCreatePos = Obj("transCreatePos", road, 20, 0).transform;
        roadColor.sprMain = Art("sprMain", road, 10, -3, new Color(0.45f, 0.75f, 0.3f));
        baseRoad.objMapObj = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Five slots, 4 apart along the top of the Map trigger: x 0, 4, 8, 12 and 16 at y -1.
            baseRoad.objMapObj[i] = Obj("objMapObj" + i, road, 4 * i, -1);
        }
        // Both fields hold the same array, so replacing an element through one is seen through the
        // other.
        roadColor.objObjs = baseRoad.objMapObj;
        roadColor.sprs1 = new SpriteRenderer[] { Art("sprTree", baseRoad.objMapObj[0].transform, 0, 0, new Color(0.2f, 0.6f, 0.2f)) };
        roadColor.sprs2 = new SpriteRenderer[] { Art("sprTree", baseRoad.objMapObj[1].transform, 0, 0, new Color(0.3f, 0.7f, 0.2f)) };
        roadColor.sprs3 = new SpriteRenderer[] { Art("sprTree", baseRoad.objMapObj[2].transform, 0, 0, new Color(0.2f, 0.5f, 0.3f)) };
        roadColor.sprs4 = new SpriteRenderer[] { Art("sprTree", baseRoad.objMapObj[3].transform, 0, 0, new Color(0.4f, 0.6f, 0.2f)) };
        roadColor.sprs5 = new SpriteRenderer[] { Art("sprTree", baseRoad.objMapObj[4].transform, 0, 0, new Color(0.2f, 0.7f, 0.4f)) };
        // Centre x 10 and width 20 make the box span x 0 to 20, the piece's full length. A height
        // of 10 about centre -8 gives y -13 to -3.
        BoxCollider2D ground = Add<BoxCollider2D>("Ground", road, 10, -8);
        ground.size = new Vector2(20, 10);
        BoxCollider2D mapTrigger = Add<BoxCollider2D>("MapTrigger", road, 10, -3);
        mapTrigger.size = new Vector2(20, 4);
        mapTrigger.isTrigger = true;
        // Only the trigger carries the Map tag; the Ground box stays untagged.
        mapTrigger.tag = "Map";

        // The other map pieces get only a coloured sprMain 2.5 below their origin, with no
        // collider and no BaseRoad.
        foreach (string strName in PoolNames.Maps)
        {
            Transform piece = prefab(strName);
            piece.gameObject.AddComponent<RoadColor>().sprMain = Art("sprMain", piece, 0, -2.5f, new Color(0.5f, 0.7f, 0.3f));
        }
        foreach (string strName in new string[] { PoolNames.strBGL2, PoolNames.strBGL3 })
        {
            Transform t = prefab(strName);
            RoadColor bg = t.gameObject.AddComponent<RoadColor>();
            bg.sprMain = Art("sprMain", t, 0, 5, new Color(0.4f, 0.6f, 0.5f));
            // Both background layers are built alike: one main sprite 5 up and two hills at x -20
            // and 20.
            bg.sprsOther = new SpriteRenderer[] { Art("sprHill", t, -20, 3, new Color(0.3f, 0.5f, 0.4f)), Art("sprHill", t, 20, 4, new Color(0.3f, 0.5f, 0.4f)) };
        }
        foreach (string strName in new string[] { PoolNames.ShowMeter, PoolNames.BestMeter })
        {
            Transform t = prefab(strName);
            ShowMeters meters = t.gameObject.AddComponent<ShowMeters>();
            meters.line = Add<LineRenderer>("line", t);
            meters.text = Add<TextMesh>("text", t, 0, 5);
        }
        // Indexes 0 to 6 of strBullet, strEFXShoot and strEFXBoom are read, so each of those
        // arrays needs at least seven entries or this loop throws.
        for (int i = 0; i < 7; i++)
        {
            Transform bullet = prefab(PoolNames.strBullet[i]);
            bullet.gameObject.AddComponent<SpriteRenderer>();
            bullet.gameObject.AddComponent<Bullet>().fSpeed = 60;
            BoxCollider2D col = bullet.gameObject.AddComponent<BoxCollider2D>();
            col.size = new Vector2(0.5f, 0.5f);
            col.isTrigger = true;
            // A kinematic Rigidbody2D is not moved by gravity or by collisions, so the bullet
            // moves only as game code moves it.
            bullet.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            foreach (string strName in new string[] { PoolNames.strEFXShoot[i], PoolNames.strEFXBoom[i] })
            {
                Transform efx = prefab(strName);
                // The name decides the length: a kind's shoot effect lasts 0.3 s and its boom 0.8
                // s.
                efx.gameObject.AddComponent<ParticleSystem>().duration = strName == PoolNames.strEFXShoot[i] ? 0.3f : 0.8f;
                efx.gameObject.AddComponent<particleMultipleClear>();
            }
        }
        string[] strSounds = { PoolNames.Audio_Shoot, PoolNames.Audio_Boom1, PoolNames.Audio_Boom2, PoolNames.Audio_Boom3, PoolNames.Audio_UI_Click, PoolNames.Audio_UI_Upgrade, PoolNames.Audio_Coin, PoolNames.Audio_BestRecord, PoolNames.Audio_Unlock };
        // Lengths pair with strSounds by index, nine each. A sound added to one array needs an
        // entry at the same index in the other.
        float[] fLengths = { 0.4f, 1, 1.1f, 0.9f, 0.2f, 0.6f, 0.8f, 1.5f, 1.2f };
        for (int i = 0; i < strSounds.Length; i++)
        {
            Transform t = prefab(strSounds[i]);
            // The clip name drops the first six characters of the pool name. A name shorter than
            // six characters would make Substring throw.
            t.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = strSounds[i].Substring(6), length = fLengths[i] };
            t.gameObject.AddComponent<DelKeepClip>();
        }
    }

    /// <summary>
    /// The tank hangs at the start; a shot pushes it toward transShotPos and fires at transBulletLookAt.
    /// </summary>
    static RoleController BuildTank()
    {
        RoleController role = Add<RoleController>("Tank", null, -10, 0);
        role.rigbody = role.gameObject.AddComponent<Rigidbody2D>();
        role.col = role.gameObject.AddComponent<CapsuleCollider2D>();
        role.col.size = new Vector2(3, 1.5f);
        role.transShotPos = Obj("transShotPos", role.transform, 5, 2).transform;
        // transShotPos (5, 2) and transBulletLookAt (-5, -2) mirror each other through the tank's
        // origin, so both points lie on one line through it.
        role.transBulletLookAt = Obj("transBulletLookAt", role.transform, -5, -2).transform;
        role.fTorque = 100;
        role.fMaxRotate = 300;
        role.fInLandRotateSpeed = 720;
        role.objTanks = new GameObject[7];
        role.transFirePos = new Transform[7];
        for (int i = 0; i < 7; i++)
        {
            // Each tank art gets an evenly spaced hue i / 7 at the same saturation and value. Tank
            // 0 has hue 0, tank 3 about 0.43 and tank 6 about 0.86, so no two share a colour.
            role.objTanks[i] = Art("objTanks" + i, role.transform, 0, 0, Color.HSVToRGB(i / 7f, 0.6f, 0.8f)).gameObject;
            // Every fire point sits at local (-1.5, -0.6) on its tank art, which is at the tank's
            // origin. That puts it on the left edge of the collider's 3 by 1.5 size, 0.6 below
            // centre.
            role.transFirePos[i] = Obj("transFirePos" + i, role.objTanks[i].transform, -1.5f, -0.6f).transform;
        }
        // Both materials are only stored in fields; neither is put on role.col here.
        role.phmTankGameing = new PhysicsMaterial2D { name = "TankGameing", friction = 0.2f };
        role.phmTankStop = new PhysicsMaterial2D { name = "TankStop", friction = 1 };
        return role;
    }

    static void BuildUI()
    {
        Transform root = Obj("UIRoot", null).transform;
        root.gameObject.AddComponent<UIGetRoot>();
        Camera uiCamera = Add<Camera>("UICamera", root);
        uiCamera.orthographic = true;
        uiCamera.orthographicSize = 1;
        uiCamera.gameObject.AddComponent<UICamera>();
        BuildMainUI(Add<MainUI>("MainUI", root));

        PlayUI play = Add<PlayUI>("PlayUI", root);
        Transform p = play.transform;
        play.lblMeters = Label("lblMeters", p);
        play.lblBullet = Label("lblBullet", p);
        play.lblCoin = Label("lblCoin", p);
        play.lblAddCoin = Label("lblAddCoin", p);
        play.psMoneyEFX = Effect("psMoneyEFX", p);
        play.objShowPrgunlock = Obj("objShowPrgunlock", p);
        // The bar is a child of objShowPrgunlock, so hiding that holder hides the bar with it.
        play.prgUnlock = Add<UIProgressBar>("prgUnlock", play.objShowPrgunlock.transform);
        play.objUnlockTank = Obj("objUnlockTank", p);
        play.sprUnlockTankIcon = Sprite("sprUnlockTankIcon", play.objUnlockTank.transform, "T2");
        play.twAlphaUnlockIcon = Tweener<TweenAlpha>(play.sprUnlockTankIcon.gameObject, 0.5f);
        play.psUnlock = Effect("psUnlock", play.objUnlockTank.transform);
        play.psShowFarBestScore = Effect("psShowFarBestScore", p);
        play.objBestScore = Sprite("objBestScore", p, "UI_BestRecord").gameObject;
        play.twAlphaBestScore = Tweener<TweenAlpha>(play.objBestScore, 0.5f);
        play.twScaleBestScore = Tweener<TweenScale>(play.objBestScore, 0.5f);

        GameOverUI over = Add<GameOverUI>("GameOverUI", root);
        // Both fade objects start inactive. Each tweener's onFinished calls the GameOverUI method
        // added to it when that fade ends.
        over.objGameOverStart = Hidden(Sprite("objGameOverStart", over.transform, "UI_Fade").gameObject);
        over.twAlphaGameOverStart = Tweener<TweenAlpha>(over.objGameOverStart, 0.5f);
        over.twAlphaGameOverStart.onFinished.Add(over.GameOverStartEnd);
        over.objGameOverEnd = Hidden(Sprite("objGameOverEnd", over.transform, "UI_Fade").gameObject);
        over.twAlphaGameOverEnd = Tweener<TweenAlpha>(over.objGameOverEnd, 0.5f);
        over.twAlphaGameOverEnd.onFinished.Add(over.GameOverEndEnd);
        over.objCollectParent = Obj("objCollectParent", over.transform);
        over.lblCoin = Label("lblCoin", over.objCollectParent.transform);
        // btnCollect has no collider, so Host.Click lands on it whenever it is active.
        over.btnCollect = Obj("btnCollect", over.objCollectParent.transform);

        HourGetCoinUI hour = Add<HourGetCoinUI>("HourGetCoinUI", root);
        hour.lblEarnCoin = Label("lblEarnCoin", hour.transform);
        // This shares the name btnCollect with GameOverUI's button. Clicking just btnCollect takes
        // whichever active one the search meets first; HourGetCoinUI/btnCollect picks this one.
        hour.btnCollect = Obj("btnCollect", hour.transform);
        hour.btnCollectx2 = Obj("btnCollectx2", hour.transform);
    }

    static void BuildMainUI(MainUI main)
    {
        Transform m = main.transform;
        main.lblCoins = Label("lblCoins", m);
        main.lblBulletNum = Label("lblBulletNum", m);
        main.lblBestScore = Label("lblBestScore", m);
        // btnBGbtn starts inactive, so Host.Click reports it as not landing until the game shows
        // it.
        main.btnBGbtn = Hidden(Obj("btnBGbtn", m));
        main.btnShop = Obj("btnShop", m);
        main.sprShopBtnIcon = Sprite("sprShopBtnIcon", main.btnShop.transform, "T1");
        main.btnT = new GameObject[7];
        main.togChoose = new UIToggle[7];
        main.objLockIco = new GameObject[7];
        main.spheCol = new SphereCollider[7];
        for (int i = 0; i < 7; i++)
        {
            // Button i shows sprite T(i+1): btnT0 shows T1, btnT6 shows T7.
            main.btnT[i] = Sprite("btnT" + i, m, "T" + (i + 1)).gameObject;
            // All seven buttons start at the same local spot, (560, -300), replacing the 0, 0 that
            // Sprite gave.
            main.btnT[i].transform.localPosition = new Vector3(560, -300, 0);
            // Unlike the other buttons these carry a SphereCollider, so Host.Click lands on a tank
            // button only while its collider is enabled.
            main.spheCol[i] = main.btnT[i].AddComponent<SphereCollider>();
            main.togChoose[i] = Add<UIToggle>("togChoose" + i, main.btnT[i].transform);
            main.objLockIco[i] = Obj("objLockIco" + i, main.btnT[i].transform);
        }
        main.fMoveTankBtnX = -120;
        main.fMoveTankBtnY = 0;
        main.fMoveTankBtnSpeed = 0.3f;
        main.fMoveTankBtnDelayTime = 0.03f;
        main.sprOpenState = Sprite("sprOpenState", m, "UI_White");
        main.twAlphaOpenState = Tweener<TweenAlpha>(main.sprOpenState.gameObject, 0.3f);
        // The tank info sprite is named after its field and parents the four info labels below.
        main.twAlphaTankInfo = Tweener<TweenAlpha>(Sprite("twAlphaTankInfo", m, "UI_TankInfo").gameObject, 0.3f);
        Transform info = main.twAlphaTankInfo.transform;
        main.lblTankInfoBullet = Label("lblTankInfoBullet", info);
        main.lblTankInfoPower = Label("lblTankInfoPower", info);
        main.lblTankInfoWeight = Label("lblTankInfoWeight", info);
        main.lblTankInfoMoney = Label("lblTankInfoMoney", info);
        main.btnAudio = Obj("btnAudio", m);
        main.sprAudioIcon = Sprite("sprAudioIcon", main.btnAudio.transform, "UI_Icon_SoundOn");
        main.btnRank = Obj("btnRank", m);
        main.btnBulletUpgrade = Obj("btnBulletUpgrade", m);
        main.lblBulletLv = Label("lblBulletLv", main.btnBulletUpgrade.transform);
        main.lblBulletUpNeedCoin = Label("lblBulletUpNeedCoin", main.btnBulletUpgrade.transform);
        main.btnPowerUpgrade = Obj("btnPowerUpgrade", m);
        main.lblPowerLv = Label("lblPowerLv", main.btnPowerUpgrade.transform);
        main.lblPowerUpNeedCoin = Label("lblPowerUpNeedCoin", main.btnPowerUpgrade.transform);
        main.btnWeightUpgrade = Obj("btnWeightUpgrade", m);
        main.lblWeightLv = Label("lblWeightLv", main.btnWeightUpgrade.transform);
        main.lblWeightUpNeedCoin = Label("lblWeightUpNeedCoin", main.btnWeightUpgrade.transform);
        main.btnEarnMoneyUpgrade = Obj("btnEarnMoneyUpgrade", m);
        main.lblEarnMoneyLv = Label("lblEarnMoneyLv", main.btnEarnMoneyUpgrade.transform);
        main.lblEarnMoneyUpNeedCoin = Label("lblEarnMoneyUpNeedCoin", main.btnEarnMoneyUpgrade.transform);
        main.lblAddCoin = Label("lblAddCoin", m);
        main.psMoneyEFX = Effect("psMoneyEFX", m);
        main.objTapStart = Label("objTapStart", m, "Tap to start").gameObject;

        // These buttons are not held in MainUI fields. Their handlers read Share._instance and
        // GoogleManager._instance when clicked, not when built.
        UIEventListener.Get(Obj("btnShare", m)).onClick = go => Share._instance.ShareURL();
        UIEventListener.Get(Obj("btnShareScreenshot", m)).onClick = go => Share._instance.ShareScreehshot();
        UIEventListener.Get(Obj("btnLogout", m)).onClick = go => GoogleManager._instance.Logout();
        Obj("btnResetAllData", m).AddComponent<ResetAllData>();
    }
}

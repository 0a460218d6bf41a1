/// <summary>
/// Central table of pool key and prefab names used with the spawn pool. Lookups go by string, so
/// each value must match the pool's prefab name exactly. The arrays are indexed at runtime, so
/// their lengths set the valid range of those indices.
/// </summary>
public class PoolNames  {
    /// <summary>
    /// Key that PoolsManager.InitPool uses to fetch the shared SpawnPool.
    /// </summary>
    public const string POOL = "objs";
    public const string strBaseMap = "RoadBase";
    public const string strBGL2 = "BGL2";
    public const string strBGL3 = "BGL3";
    public const string ShowMeter = "ShowMeter";
    public const string BestMeter = "BestMeter";



    public const string Audio_Shoot = "Audio_Shoot";
    public const string Audio_Boom1 = "Audio_Boom1";
    public const string Audio_Boom2 = "Audio_Boom2";
    public const string Audio_Boom3 = "Audio_Boom3";
    public const string Audio_UI_Click = "Audio_UI_Click";
    public const string Audio_UI_Upgrade = "Audio_UI_Upgrade";
    public const string Audio_Coin = "Audio_Coin";
    public const string Audio_BestRecord = "Audio_BestRecord";
    public const string Audio_Unlock = "Audio_Unlock";

    public const string BALL = "Ball";
    public const string AUTOBALL = "AutoBall";
    public const string DISTANCEBALL = "DistanceBall";

    public const string EFX_FIREBALL_LEVEL1 = "FireBallInLevel1";
    public const string EFX_FIREBALL_LEVEL2 = "FireBallInLevel2";
    public const string EFX_CLEARBALL = "ClearBallEFX";
    public const string EFX_X5SCORE = "X5ScoreEFX";
    public const string EFX_ADSINEFX = "ADSInEFX";

    public const string SOUND = "2DSOUND";
    public const string UICLICK = "UIClick";

    /// <summary>
    /// CreateMapObjs picks any of these six at random.
    /// </summary>
    public static readonly string[] Maps = new string[] { "Road1", "Road1-2", "Road2", "Road2-2", "Road3", "Road3-2" };
    /// <summary>
    /// The three tank arrays share one order with seven entries each; Bullet indexes strEFXBoom
    /// with the chosen tank index, which must therefore be 0 to 6.
    /// </summary>
    public static readonly string[] strBullet = new string[] { "Tank1Bullet", "Tank2Bullet", "Tank3Bullet", "Tank4Bullet", "Tank5Bullet", "Tank6Bullet","Tank7Bullet" };
    public static readonly string[] strEFXShoot = new string[] { "Tank1FireEFX", "Tank2FireEFX", "Tank3FireEFX", "Tank4FireEFX", "Tank5FireEFX", "Tank6FireEFX", "Tank7FireEFX" };
    public static readonly string[] strEFXBoom = new string[] { "Tank1BoomEFX", "Tank2BoomEFX", "Tank3BoomEFX", "Tank4BoomEFX", "Tank5BoomEFX", "Tank6BoomEFX", "Tank7BoomEFX" };
}

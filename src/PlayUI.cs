/*
 * Runs the in-game HUD. LateUpdate turns the main camera's farthest x position into the meter
 * count, which also fills a progress bar toward unlocking the first locked tank. InitAll resets
 * the HUD and picks that tank, and the other methods update the bullet and coin labels and play
 * the best-score and coin effects.
 */
using UnityEngine;

public class PlayUI : MonoBehaviour
{
	public UILabel lblMeters;
	public UILabel lblBullet;
	public UILabel lblCoin;
	public UILabel lblAddCoin;
	public ParticleSystem psMoneyEFX;
	
	public GameObject objShowPrgunlock;
	public UIProgressBar prgUnlock;
	public GameObject objUnlockTank;
	public UISprite sprUnlockTankIcon;
	public ParticleSystem psUnlock;
	public TweenAlpha twAlphaUnlockIcon;
	private bool bIsHaveTankUnlock;
	/// <summary>
	/// Starts at 1; CheckHaveTankUnlock replaces it with the first index whose bLockTankState is
	/// false.
	/// </summary>
	private int nNeedUnlockTankIndex = 1;
	public ParticleSystem psShowFarBestScore;
	//GameOverBestScore
	public GameObject objBestScore;
	public TweenAlpha twAlphaBestScore;
	public TweenScale twScaleBestScore;
	
	
	public static PlayUI _instance;	
	
	private void Awake()
	{
		_instance = this;
	}
	
	void Start ()
	{
		// The HUD hides itself at start. Awake has already set _instance, so it can still be
		// reached and reactivated.
		gameObject.SetActive(false);
		lblAddCoin.gameObject.SetActive(false);
		objUnlockTank.SetActive(false);
	}
	
	public void InitAll()
	{
		objBestScore.SetActive(false);
		// Scale starts at zero so the TweenScale in ShowGameOverBestMeter grows it from nothing.
		objBestScore.transform.localScale = new Vector3(0,0,0);
		ShowMeters();
		ShowBullet();
		CheckHaveTankUnlock();
	}
	
    void LateUpdate()
	{
		if(GameRunManager._instance.IsGameOverStopGame())
		{
			return;
		}
		// The cast truncates, so x = 12.9 counts as 12. Only a new farthest point updates the
		// count, so moving back never lowers the meters.
		if((long)Camera.main.transform.position.x>PlayDatas.L_lMeters)
		{
			PlayDatas.L_lMeters = (long)Camera.main.transform.position.x;
			ShowMeters();
			ShowUnlockPrg();
		}
	}
	
	private void CheckHaveTankUnlock()
	{
		bIsHaveTankUnlock = false;
		for(int i = 0; i<DataManager._instance.userDatas.bLockTankState.Count; i++)
		{
			if(!DataManager._instance.userDatas.bLockTankState[i])
			{
				nNeedUnlockTankIndex = i;
				bIsHaveTankUnlock = true;
				break;
			}
		}
		if(bIsHaveTankUnlock)
		{
			objShowPrgunlock.SetActive(true);
		}
		else
		{
			objShowPrgunlock.SetActive(false);
		}
		prgUnlock.value = 0;
		objUnlockTank.SetActive(false);
		psUnlock.Clear();
	}
	
	private void ShowUnlockPrg()
	{
		if(bIsHaveTankUnlock)
		{
			// A long divided by a float element gives a float, so 150 meters against a 300
			// threshold fills the bar to 0.5.
			prgUnlock.value = PlayDatas.L_lMeters/PlayDatas._instance.fUnlockTankMeters[nNeedUnlockTankIndex];
			if(prgUnlock.value >= 1)
			{
				// Clearing the flag first makes the unlock happen only once per run.
				bIsHaveTankUnlock = false;
				prgUnlock.value = 1;
				DataManager._instance.userDatas.bLockTankState[nNeedUnlockTankIndex] = true;
				DataManager._instance.userDatas.Set_bLockTankState();
				DataManager._instance.SaveData();
				// Index 0 has no case, so in that case the icon keeps its previous sprite.
				switch(nNeedUnlockTankIndex)
				{
				case 1:
					sprUnlockTankIcon.spriteName = "T2";
					break;
				case 2:
					sprUnlockTankIcon.spriteName = "T3";
					break;
				case 3:
					sprUnlockTankIcon.spriteName = "T4";
					break;
				case 4:
					sprUnlockTankIcon.spriteName = "T5";
					break;
				case 5:
					sprUnlockTankIcon.spriteName = "T6";
					break;
				case 6:
					sprUnlockTankIcon.spriteName = "T7";
					break;
				default:
					break;
				}
				
				AudioManager._instance.Spawn2DAudio(PoolNames.Audio_Unlock);
				objUnlockTank.SetActive(true);
				psUnlock.Play();
				twAlphaUnlockIcon.from = 1;
				twAlphaUnlockIcon.to = 0;
				twAlphaUnlockIcon.delay = 1.2f;
				twAlphaUnlockIcon.duration = 0.5f;
				twAlphaUnlockIcon.ResetToBeginning();
				twAlphaUnlockIcon.PlayForward();
			}
		}
	}
	
	public void ShowGameOverBestMeter()
	{
		objBestScore.SetActive(true);
		twAlphaBestScore.from = 0;
		twAlphaBestScore.to = 1;
		twAlphaBestScore.ResetToBeginning();
		twAlphaBestScore.PlayForward();
		twScaleBestScore.from = Vector3.zero;
		twScaleBestScore.to = Vector3.one;
		twScaleBestScore.ResetToBeginning();
		twScaleBestScore.PlayForward();
	}
	
	public void ShowCoin()
	{
		lblCoin.text = DataManager._instance.userDatas.strCoins;
	}
	
	private void ShowMeters()
	{
		lblMeters.text = PlayDatas.L_lMeters.ToString();
	}
	
	public void ShowBullet()
	{
		lblBullet.text = PlayDatas.N_nBullet.ToString();
	}
	
	public void ShowGameOverAddCoinEFX()
	{
		lblAddCoin.gameObject.SetActive(true);
		lblAddCoin.text = "+" + PlayDatas.L_lScore.ToString();
		psMoneyEFX.Play();
		// Invoke finds the method by its name string, so this must keep matching HidAddCoinEFX.
		Invoke("HidAddCoinEFX", 0.5f);
	}
	
	private void HidAddCoinEFX()
	{
		lblAddCoin.gameObject.SetActive(false);
	}
	
	public void PlayFarBestScoreEFX()
	{
		AudioManager._instance.Spawn2DAudio(PoolNames.Audio_BestRecord);
		psShowFarBestScore.Clear();
		psShowFarBestScore.Play();
	}
}

/*
 * Drives the main menu. It copies saved player data from DataManager into labels, toggles and lock
 * icons, and handles clicks for choosing a tank, buying upgrades, toggling audio, opening the
 * leaderboard, and opening or closing the tank shop. Start wires each button to its handler
 * through UIEventListener. InitAll reads DataManager._instance.userDatas and PlayDatas._instance,
 * so both must exist before it is called. The upgrade handlers change userDatas, call SaveData,
 * push values into PlayDatas, and then rerun the matching Load methods so the labels match the
 * saved data. bShopOpen alone decides whether a shop click plays the open or the close animation.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class MainUI : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if more than one MainUI wakes, the last one is kept.
	/// </summary>
	public static MainUI _instance;
	/// <summary>
	/// True while the tank buttons are spread out. ShowTankBtnMove reads it to pick the open or
	/// close animation, then flips it.
	/// </summary>
	private bool bShopOpen;
	/// <summary>
	/// Local position of the first tank button, captured in Start before any shop animation moves
	/// it. All button targets are measured from here.
	/// </summary>
	private Vector3 vecMoveBtnOldPos;
	/// <summary>
	/// Running target position. OnOpenShop resets it to vecMoveBtnOldPos, and the open branch of
	/// ShowTankBtnMove adds the offset once per button.
	/// </summary>
	private Vector3 vecMovebtnPos;
	
	public UILabel lblCoins;
	public UILabel lblBulletNum;
	public UILabel lblBestScore;
	public GameObject btnBGbtn;
	public GameObject btnShop;
	/// <summary>
	/// OnChooseTank compares the clicked object with btnT[0] through btnT[6], so this array needs
	/// at least seven entries.
	/// </summary>
	public GameObject[] btnT;
	public float fMoveTankBtnX;
	public float fMoveTankBtnY;
	public float fMoveTankBtnSpeed;
	public float fMoveTankBtnDelayTime;
	/// <summary>
	/// togChoose, objLockIco and spheCol share one index: the same tank index used by
	/// nChooseTankIndex and bLockTankState.
	/// </summary>
	public UIToggle[] togChoose;
	public GameObject[] objLockIco;
	public SphereCollider[] spheCol;
	public UISprite sprShopBtnIcon;
	//Open Shop State
	public UISprite sprOpenState;
	public TweenAlpha twAlphaOpenState;
	/// <summary>
	/// Only r, g and b are set, each to a random value every time the shop opens.
	/// </summary>
	private Color colorOpenShopState;
	//Tank Info
	public TweenAlpha twAlphaTankInfo;
	public UILabel lblTankInfoBullet;
	public UILabel lblTankInfoPower;
	public UILabel lblTankInfoWeight;
	public UILabel lblTankInfoMoney;
	//Audio
	public GameObject btnAudio;
	public UISprite sprAudioIcon;
	//Google Play Rank
	public GameObject btnRank;
	//Btn Upgrade
	public GameObject btnBulletUpgrade;
	public GameObject btnPowerUpgrade;
	public GameObject btnWeightUpgrade;
	public GameObject btnEarnMoneyUpgrade;
	//Upgrade Lv
	public UILabel lblBulletLv;
	public UILabel lblPowerLv;
	public UILabel lblWeightLv;
	public UILabel lblEarnMoneyLv;
	//Upgrade Need Coin
	public UILabel lblBulletUpNeedCoin;
	public UILabel lblPowerUpNeedCoin;
	public UILabel lblWeightUpNeedCoin;
	public UILabel lblEarnMoneyUpNeedCoin;
	//HourE Add Coin
	public UILabel lblAddCoin;
	public ParticleSystem psMoneyEFX;
	//tapStart
	public GameObject objTapStart;
	
	private void Awake()
	{
		_instance = this;
		// The coin popup label starts hidden; ShowHourAddCoinEFX shows it briefly.
		lblAddCoin.gameObject.SetActive(false);
	}
	
	private void Start()
	{
		bShopOpen = false;
		// Captured before any tween has run, so this is the rest position the closing animation
		// returns the buttons to.
		vecMoveBtnOldPos = btnT[0].transform.localPosition;
		
		// Every tank button shares OnChooseTank, which tells them apart by comparing the clicked
		// object.
		UIEventListener.Get(btnShop).onClick = OnOpenShop;
		for(int i=0; i<btnT.Length; i++)
		{
			UIEventListener.Get(btnT[i]).onClick = OnChooseTank;
		}
		
		UIEventListener.Get(btnAudio).onClick = OnAudio;
		UIEventListener.Get(btnRank).onClick = OnRank;
		// The background button uses the same toggle as the shop button, so clicking outside the
		// buttons while the shop is open closes it.
		UIEventListener.Get(btnBGbtn).onClick = OnShopBack;
		
		UIEventListener.Get(btnBulletUpgrade).onClick = OnBulletUpgrade;
		UIEventListener.Get(btnPowerUpgrade).onClick = OnPowerUpgrade;
		UIEventListener.Get(btnWeightUpgrade).onClick = OnWeightUpgrade;
		UIEventListener.Get(btnEarnMoneyUpgrade).onClick = OnEarnMoneyUpgrade;
	}
	
	/// <summary>
	/// Logs two cost projections: 50 compounded by 1.45 twenty times, and 50 compounded by 1.185
	/// forty times. Each step is truncated to a whole number, so the first steps give 72 and 59.
	/// Each log line shows the last step and a running total that includes the starting 50. 1.185
	/// is the same factor the power and weight upgrades use.
	/// </summary>
	private void LogUpgradeCostCurves()
	{
		long l1 = 50;
		long l2 = 50;
		long lAllCost = 50;
		long lAllCost2 = 50;
		
		for(int i = 0; i<20; i++)
		{
			l1 = (long)(l1*1.45f);
			lAllCost += l1;
		}
		
		for(int i = 0; i<40; i++)
		{
			l2 = (long)(l2*1.185f);
			lAllCost2 += l2;
		}
		
		Debug.Log(l1.ToString() + "  all:" + lAllCost.ToString());
		Debug.Log(l2.ToString() + "  all:" + lAllCost2.ToString());
	}
	
	/// <summary>
	/// Refreshes the whole menu from saved data. LoadChooseState runs first because it pushes the
	/// chosen tank into PlayDatas; LoadBulletNum at the end then shows the bullet count that
	/// follows.
	/// </summary>
	public void InitAll()		
	{
		LoadChooseState();
		LoadLockState();
		LoadAudioBtnState();
		LoadUpgradeState();
		LoadCoins();
		LoadBulletNum();
		LoadBestScore();
	}
	
	private void LoadChooseState()
	{
		// Exactly one toggle ends up on when nChooseTankIndex is in range; an out-of-range index
		// leaves them all off.
		for(int i = 0; i<togChoose.Length; i++)
		{
			if(DataManager._instance.userDatas.nChooseTankIndex == i)
			{
				togChoose[i].value = true;
			}
			else
			{
				togChoose[i].value = false;
			}
		}
		
		LoadShopBtnIcon();
		
		//Play Datas
		PlayDatas.N_nChooseTankIndex = DataManager._instance.userDatas.nChooseTankIndex;
		// N_nChooseTankIndex must be set on the line above first, because this line indexes
		// nTankAddBullet with it.
		PlayDatas.N_nBDAddBullet = PlayDatas._instance.nTankAddBullet[PlayDatas.N_nChooseTankIndex];
		PlayDatas._instance.SetBullet();
		PlayDatas._instance.SetAddMoney();
		
		//Tank Info
		lblTankInfoBullet.text = "+" +  PlayDatas._instance.nTankAddBullet[PlayDatas.N_nChooseTankIndex].ToString();
		// Power shows 5% per level and weight shows 3% per level, so a level of 2 reads +10% and
		// -6%.
		lblTankInfoPower.text = "+" + (PlayDatas._instance.nAddPowerLevel[PlayDatas.N_nChooseTankIndex]*5).ToString() + "%";
		lblTankInfoWeight.text = "-" +(PlayDatas._instance.nMinusWeightLevel[PlayDatas.N_nChooseTankIndex]*3).ToString() + "%";
		lblTankInfoMoney.text = "+lv." + PlayDatas._instance.nAddMoneyLevel[PlayDatas.N_nChooseTankIndex].ToString();
		// Refreshed after SetBullet, so the label shows PlayDatas.N_nBullet as it stands after
		// that call.
		LoadBulletNum();
	}
	
	private void LoadShopBtnIcon()
	{
		// Tank indices 0 to 6 map to sprites T1 to T7; any other index leaves the current icon
		// unchanged.
		switch(DataManager._instance.userDatas.nChooseTankIndex)
		{
		case 0:
			sprShopBtnIcon.spriteName = "T1";
			break;
		case 1:
			sprShopBtnIcon.spriteName = "T2";
			break;
		case 2:
			sprShopBtnIcon.spriteName = "T3";
			break;
		case 3:
			sprShopBtnIcon.spriteName = "T4";
			break;
		case 4:
			sprShopBtnIcon.spriteName = "T5";
			break;
		case 5:
			sprShopBtnIcon.spriteName = "T6";
			break;
		case 6:
			sprShopBtnIcon.spriteName = "T7";
			break;
		}
	}
	
	private void LoadLockState()
	{
		for(int i = 0; i<objLockIco.Length; i++)
		{
			// A true entry means the tank can be picked: the lock icon hides and the collider is
			// enabled so clicks reach the button. A false entry shows the lock and disables the
			// collider.
			if(DataManager._instance.userDatas.bLockTankState[i])
			{
				objLockIco[i].SetActive(false);
				spheCol[i].enabled = true;
			}
			else
			{
				objLockIco[i].SetActive(true);
				spheCol[i].enabled = false;
			}
		}
	}
	
	private void LoadAudioBtnState()
	{
		if(PlayDatas.B_ISAudio)
		{
			sprAudioIcon.spriteName = "UI_Icon_SoundOn";
		}
		else
		{
			sprAudioIcon.spriteName = "UI_Icon_SoundOff";
		}
	}
	
	private void LoadUpgradeState()
	{
		lblBulletLv.text = "Lv." + DataManager._instance.userDatas.nBulletLevel.ToString();
		lblPowerLv.text = "Lv." + DataManager._instance.userDatas.nPowerLevel.ToString();
		lblWeightLv.text = "Lv." + DataManager._instance.userDatas.nWeightLevel.ToString();
		lblEarnMoneyLv.text = "Lv." + DataManager._instance.userDatas.nEarnMoneyLevel.ToString();

		// Upgrade prices are kept in userDatas as decimal strings and shown exactly as stored.
		lblBulletUpNeedCoin.text = DataManager._instance.userDatas.strBulletUpNeedCoin;
		lblPowerUpNeedCoin.text = DataManager._instance.userDatas.strPowerUpNeedCoin;
		lblWeightUpNeedCoin.text = DataManager._instance.userDatas.strWeightUpNeedCoin;
		lblEarnMoneyUpNeedCoin.text = DataManager._instance.userDatas.strEarnMoneyUpNeedCoin;
	}
	
	private void LoadCoins()
	{
		lblCoins.text = DataManager._instance.userDatas.strCoins;
	}
	
	private void LoadBulletNum()
	{
		lblBulletNum.text = PlayDatas.N_nBullet.ToString();
	}
	
	private void LoadBestScore()
	{
		lblBestScore.text = DataManager._instance.userDatas.strBestScore;
	}
	
	private void OnBulletUpgrade(GameObject obj)
	{
		// Coins and price are parsed from their strings on every click, and nothing happens when
		// coins fall short. Equal amounts are enough and leave zero coins.
		if(Convert.ToInt64(DataManager._instance.userDatas.strCoins) >= Convert.ToInt64(DataManager._instance.userDatas.strBulletUpNeedCoin))
		{
			AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Upgrade);
			
			//Coins
			long lAllCoins =Convert.ToInt64(DataManager._instance.userDatas.strCoins) - Convert.ToInt64(DataManager._instance.userDatas.strBulletUpNeedCoin);
			DataManager._instance.userDatas.strCoins = lAllCoins.ToString();
			
			//Need Coins
			lAllCoins = (long)(Convert.ToInt64(DataManager._instance.userDatas.strBulletUpNeedCoin)*1.55f);
			// The line above scales the old price by 1.55 and truncates the result, so a price of
			// 10 becomes 15 (15.5 is cut down).
			DataManager._instance.userDatas.strBulletUpNeedCoin = lAllCoins.ToString();

			//Bullet Lv
			DataManager._instance.userDatas.nBulletLevel++;
			
			//Save
			DataManager._instance.SaveData();
			// Called after the level is raised and saved; LoadBulletNum below then shows the
			// resulting N_nBullet.
			PlayDatas._instance.SetBullet();
			
			LoadUpgradeState();
			LoadCoins();
			LoadBulletNum();
		}
	}
	
	private void OnPowerUpgrade(GameObject obj)
	{
		if(Convert.ToInt64(DataManager._instance.userDatas.strCoins) >= Convert.ToInt64(DataManager._instance.userDatas.strPowerUpNeedCoin))
		{
			AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Upgrade);
			
			//Coins
			long lAllCoins =Convert.ToInt64(DataManager._instance.userDatas.strCoins) - Convert.ToInt64(DataManager._instance.userDatas.strPowerUpNeedCoin);
			DataManager._instance.userDatas.strCoins = lAllCoins.ToString();
			
			//Need Coins
			lAllCoins = (long)(Convert.ToInt64(DataManager._instance.userDatas.strPowerUpNeedCoin)*1.185f);
			// Power and weight prices grow by 1.185 per purchase, truncated, so 50 becomes 59.
			DataManager._instance.userDatas.strPowerUpNeedCoin = lAllCoins.ToString();
			
			//Power Lv
			DataManager._instance.userDatas.nPowerLevel++;
			
			//Save
			DataManager._instance.SaveData();
			// The power level is copied into PlayDatas directly. Bullets and earnings, by
			// contrast, are refreshed through a PlayDatas method.
			PlayDatas.N_nPowerLevel = DataManager._instance.userDatas.nPowerLevel;
			
			LoadUpgradeState();
			LoadCoins();
		}
	}
	
	private void OnWeightUpgrade(GameObject obj)
	{
		if(Convert.ToInt64(DataManager._instance.userDatas.strCoins) >= Convert.ToInt64(DataManager._instance.userDatas.strWeightUpNeedCoin))
		{
			AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Upgrade);
			
			//Coins
			long lAllCoins =Convert.ToInt64(DataManager._instance.userDatas.strCoins) - Convert.ToInt64(DataManager._instance.userDatas.strWeightUpNeedCoin);
			DataManager._instance.userDatas.strCoins = lAllCoins.ToString();
			
			//Need Coins
			lAllCoins = (long)(Convert.ToInt64(DataManager._instance.userDatas.strWeightUpNeedCoin)*1.185f);
			DataManager._instance.userDatas.strWeightUpNeedCoin = lAllCoins.ToString();
			
			//Weight Lv
			DataManager._instance.userDatas.nWeightLevel++;
			
			//Save
			DataManager._instance.SaveData();
			PlayDatas.N_nWeightLevel = DataManager._instance.userDatas.nWeightLevel;
			
			LoadUpgradeState();
			LoadCoins();
		}
	}
	
	private void OnEarnMoneyUpgrade(GameObject obj)
	{
		if(Convert.ToInt64(DataManager._instance.userDatas.strCoins) >= Convert.ToInt64(DataManager._instance.userDatas.strEarnMoneyUpNeedCoin))
		{
			AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Upgrade);
			
			//Coins
			long lAllCoins =Convert.ToInt64(DataManager._instance.userDatas.strCoins) - Convert.ToInt64(DataManager._instance.userDatas.strEarnMoneyUpNeedCoin);
			DataManager._instance.userDatas.strCoins = lAllCoins.ToString();
			
			//Need Coins
			lAllCoins = (long)(Convert.ToInt64(DataManager._instance.userDatas.strEarnMoneyUpNeedCoin)*1.8f);
			// Earnings prices grow fastest: the old price times 1.8, truncated.
			DataManager._instance.userDatas.strEarnMoneyUpNeedCoin = lAllCoins.ToString();
			
			//Earn Money Lv
			DataManager._instance.userDatas.nEarnMoneyLevel++;
			
			//Save
			DataManager._instance.SaveData();
			PlayDatas._instance.SetAddMoney();
			
			LoadUpgradeState();
			LoadCoins();
		}
	}
	
	private void OnAudio(GameObject obj)
	{
		// The flag, the sprite and the saved setting flip together. The click sound plays only
		// when audio is being turned on.
		if(PlayDatas.B_ISAudio)
		{
			PlayDatas.B_ISAudio = false;
			sprAudioIcon.spriteName = "UI_Icon_SoundOff";
			DataManager._instance.userDatas.bIsAudio = false;
			DataManager._instance.SaveData();
			AudioManager._instance.StopBGM();
		}
		else
		{
			PlayDatas.B_ISAudio = true;
			AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Click);
			sprAudioIcon.spriteName = "UI_Icon_SoundOn";
			DataManager._instance.userDatas.bIsAudio = true;
			DataManager._instance.SaveData();
			AudioManager._instance.PlayBGM();
		}
	}
	
	private void OnRank(GameObject obj)
	{
		AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Click);
		GoogleManager._instance.ShowGoogleLeaderboardUI();
	}
	
	private void OnChooseTank(GameObject obj)
	{
		// Each check compares the clicked object with one button and saves that index on a match.
		// The checks are not chained with else, so all seven run on every click.
		if(obj == btnT[0])
		{
			DataManager._instance.userDatas.nChooseTankIndex = 0;
			DataManager._instance.SaveData();
			PlayDatas.N_nChooseTankIndex = 0;
		}
		if(obj == btnT[1])
		{
			DataManager._instance.userDatas.nChooseTankIndex = 1;
			DataManager._instance.SaveData();
			PlayDatas.N_nChooseTankIndex = 1;
		}
		if(obj == btnT[2])
		{
			DataManager._instance.userDatas.nChooseTankIndex = 2;
			DataManager._instance.SaveData();
			PlayDatas.N_nChooseTankIndex = 2;
		}
		if(obj == btnT[3])
		{
			DataManager._instance.userDatas.nChooseTankIndex = 3;
			DataManager._instance.SaveData();
			PlayDatas.N_nChooseTankIndex = 3;
		}
		if(obj == btnT[4])
		{
			DataManager._instance.userDatas.nChooseTankIndex = 4;
			DataManager._instance.SaveData();
			PlayDatas.N_nChooseTankIndex = 4;
		}
		if(obj == btnT[5])
		{
			DataManager._instance.userDatas.nChooseTankIndex = 5;
			DataManager._instance.SaveData();
			PlayDatas.N_nChooseTankIndex = 5;
		}
		if(obj == btnT[6])
		{
			DataManager._instance.userDatas.nChooseTankIndex = 6;
			DataManager._instance.SaveData();
			PlayDatas.N_nChooseTankIndex = 6;
		}
		// Reloading the choice updates the toggles, the shop icon, the PlayDatas values and the
		// info labels; RoleController then shows the chosen tank.
		LoadChooseState();
		RoleController._instance.ShowChooseTank();
		AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Click);
	}
	
	private void OnOpenShop(GameObject obj)
	{
		AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Click);
		// Resets the running target so the open branch's offsets start again from the first
		// button's rest position.
		vecMovebtnPos = vecMoveBtnOldPos;
		ShowTankBtnMove();
	}
	
	private void OnShopBack(GameObject obj)
	{
		// bShopOpen is true whenever the background button is active, so routing through the
		// toggle closes the shop.
		OnOpenShop(obj);
	}
	
	private void ShowTankBtnMove()
	{
		// Stops tweens still running on each button, so a quick second click starts from wherever
		// the buttons are instead of fighting the earlier move.
		for(int i = 0; i<btnT.Length; i++)
		{
			btnT[i].transform.DOKill();
		}
		
		if(!bShopOpen)
		{
			objTapStart.SetActive(false);
			// Each opening picks a new random tint for the overlay sprite.
			colorOpenShopState.r = UnityEngine.Random.Range(0.0f, 1.0f);
			colorOpenShopState.g = UnityEngine.Random.Range(0.0f, 1.0f);
			colorOpenShopState.b = UnityEngine.Random.Range(0.0f, 1.0f);
			sprOpenState.color = colorOpenShopState;
			
			//OpenSopState,to black
			twAlphaOpenState.from = 0.0f;
			twAlphaOpenState.to = 0.55f;
			twAlphaOpenState.ResetToBeginning();
			twAlphaOpenState.PlayForward();
			
			//Tank info will appear
			twAlphaTankInfo.from = 0;
			twAlphaTankInfo.to = 1f;
			twAlphaTankInfo.duration = 0.3f;
			twAlphaTankInfo.ResetToBeginning();
			twAlphaTankInfo.PlayForward();
			
			//OpenBGBtn,colloder BG
			btnBGbtn.SetActive(true);
			
			bShopOpen = true;
			//Far Far Away
			for(int i = 0; i<btnT.Length; i++)
			{
				// The offset accumulates, so button i lands at the rest position plus (i+1) times
				// (fMoveTankBtnX, fMoveTankBtnY) and starts after i times fMoveTankBtnDelayTime.
				// With an offset of (100, 0) and a rest position of (0, 0), the buttons go to
				// (100, 0), (200, 0) and so on.
				vecMovebtnPos.x += fMoveTankBtnX;
				vecMovebtnPos.y += fMoveTankBtnY;
				btnT[i].transform.DOLocalMove(vecMovebtnPos, fMoveTankBtnSpeed).SetDelay(i*fMoveTankBtnDelayTime);
			}
		}
		else
		{
			objTapStart.SetActive(true);
			//OpenSopState,fade out
			twAlphaOpenState.from = 0.6f;
			twAlphaOpenState.to = 0.0f;
			twAlphaOpenState.ResetToBeginning();
			twAlphaOpenState.PlayForward();
			
			//Hid Tank Info
			twAlphaTankInfo.from = 1;
			twAlphaTankInfo.to = 0f;
			twAlphaTankInfo.duration = 0.2f;
			twAlphaTankInfo.ResetToBeginning();
			twAlphaTankInfo.PlayForward();
			
			//Hid BG Btn,colloder BG
			btnBGbtn.SetActive(false);
			
			bShopOpen = false;
			// vecMovebtnPos was reset in OnOpenShop, so every button moves straight to the first
			// button's rest position at the same time, with no delay between them.
			for(int i = btnT.Length-1; i>=0; i--)
			{
				btnT[i].transform.DOLocalMove(vecMovebtnPos, fMoveTankBtnSpeed);
			}
		}
	}
	
	/// <summary>
	/// Refreshes the coin label, shows +lCoin with the particle burst, and hides the popup half a
	/// second later.
	/// </summary>
	public void ShowHourAddCoinEFX(long lCoin)
	{
		LoadCoins();
		lblAddCoin.gameObject.SetActive(true);
		lblAddCoin.text = "+" + lCoin.ToString();
		psMoneyEFX.Play();
		// Invoke finds the method by its name string, so renaming HidHourAddCoinEFX means changing
		// this string too.
		Invoke("HidHourAddCoinEFX", 0.5f);
	}
	
	private void HidHourAddCoinEFX()
	{
		lblAddCoin.gameObject.SetActive(false);
	}
}

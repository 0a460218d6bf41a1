/*
 * Holds one user-data item as cached fields. The constructor loads every value from GDEDataManager
 * under the item's key, getters return the cache, and each setter updates the cache and passes the
 * value to GDEDataManager.Set at once. Getters never go back to GDEDataManager, so a value changed
 * there by other code shows here only after LoadAll runs again, from the constructor or ResetAll.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// One UserDatas item of the game's data. A value set is handed to GDEDataManager at once, and
    /// GDEDataManager.Save writes it; bLockTankState is edited in place, then stored by Set_bLockTankState.
    /// </summary>
    public class GDEUserDatasData
    {
        /// <summary>
        /// The fourteen names ResetAll resets, each the key LoadAll reads into the field of the
        /// same name. A field added to LoadAll but not here would be reloaded by ResetAll without
        /// being reset first.
        /// </summary>
        static readonly string[] strFields = { "strCoins", "strBestScore", "strBulletUpNeedCoin", "strPowerUpNeedCoin", "strWeightUpNeedCoin", "strEarnMoneyUpNeedCoin", "strLastGetCoinDatatime", "bIsAudio", "nChooseTankIndex", "nBulletLevel", "nPowerLevel", "nWeightLevel", "nEarnMoneyLevel", "bLockTankState" };

        /// <summary>
        /// Key of this item in GDEDataManager, passed with every Get, Set and ResetToDefault;
        /// GDEItemKeys.UserDatas__userDatas holds one such key.
        /// </summary>
        private string strKey;
        private string _strCoins;
        private string _strBestScore;
        private string _strBulletUpNeedCoin;
        private string _strPowerUpNeedCoin;
        private string _strWeightUpNeedCoin;
        private string _strEarnMoneyUpNeedCoin;
        private string _strLastGetCoinDatatime;
        private bool _bIsAudio;
        private int _nChooseTankIndex;
        private int _nBulletLevel;
        private int _nPowerLevel;
        private int _nWeightLevel;
        private int _nEarnMoneyLevel;

        /// <summary>
        /// Unlike the other values this public field has no setter, so no change to it calls
        /// GDEDataManager.Set; only Set_bLockTankState does that.
        /// </summary>
        public List<bool> bLockTankState;

        public GDEUserDatasData(string strKey)
        {
            this.strKey = strKey;
            // Loading in the constructor gives every getter a value from the first read.
            LoadAll();
        }

        public string strCoins
        {
            get { return _strCoins; }
            // Every setter here works this way: the cache changes first, then the same value goes
            // to GDEDataManager under the field's own name.
            set
            {
                _strCoins = value;
                GDEDataManager.Set(strKey, "strCoins", value);
            }
        }

        public string strBestScore
        {
            get { return _strBestScore; }
            set
            {
                _strBestScore = value;
                GDEDataManager.Set(strKey, "strBestScore", value);
            }
        }

        public string strBulletUpNeedCoin
        {
            get { return _strBulletUpNeedCoin; }
            set
            {
                _strBulletUpNeedCoin = value;
                GDEDataManager.Set(strKey, "strBulletUpNeedCoin", value);
            }
        }

        public string strPowerUpNeedCoin
        {
            get { return _strPowerUpNeedCoin; }
            set
            {
                _strPowerUpNeedCoin = value;
                GDEDataManager.Set(strKey, "strPowerUpNeedCoin", value);
            }
        }

        public string strWeightUpNeedCoin
        {
            get { return _strWeightUpNeedCoin; }
            set
            {
                _strWeightUpNeedCoin = value;
                GDEDataManager.Set(strKey, "strWeightUpNeedCoin", value);
            }
        }

        public string strEarnMoneyUpNeedCoin
        {
            get { return _strEarnMoneyUpNeedCoin; }
            set
            {
                _strEarnMoneyUpNeedCoin = value;
                GDEDataManager.Set(strKey, "strEarnMoneyUpNeedCoin", value);
            }
        }

        public string strLastGetCoinDatatime
        {
            get { return _strLastGetCoinDatatime; }
            set
            {
                _strLastGetCoinDatatime = value;
                GDEDataManager.Set(strKey, "strLastGetCoinDatatime", value);
            }
        }

        public bool bIsAudio
        {
            get { return _bIsAudio; }
            set
            {
                _bIsAudio = value;
                GDEDataManager.Set(strKey, "bIsAudio", value);
            }
        }

        public int nChooseTankIndex
        {
            get { return _nChooseTankIndex; }
            set
            {
                _nChooseTankIndex = value;
                GDEDataManager.Set(strKey, "nChooseTankIndex", value);
            }
        }

        public int nBulletLevel
        {
            get { return _nBulletLevel; }
            set
            {
                _nBulletLevel = value;
                GDEDataManager.Set(strKey, "nBulletLevel", value);
            }
        }

        public int nPowerLevel
        {
            get { return _nPowerLevel; }
            set
            {
                _nPowerLevel = value;
                GDEDataManager.Set(strKey, "nPowerLevel", value);
            }
        }

        public int nWeightLevel
        {
            get { return _nWeightLevel; }
            set
            {
                _nWeightLevel = value;
                GDEDataManager.Set(strKey, "nWeightLevel", value);
            }
        }

        public int nEarnMoneyLevel
        {
            get { return _nEarnMoneyLevel; }
            set
            {
                _nEarnMoneyLevel = value;
                GDEDataManager.Set(strKey, "nEarnMoneyLevel", value);
            }
        }

        /// <summary>
        /// Passes the current list, with whatever edits it holds, under the key bLockTankState.
        /// </summary>
        public void Set_bLockTankState()
        {
            GDEDataManager.Set(strKey, "bLockTankState", bLockTankState);
        }

        /// <summary>
        /// Every field goes back to the data file's value.
        /// </summary>
        public void ResetAll()
        {
            // Each field is reset in GDEDataManager first and the cache reloaded after. Without
            // the reload the getters would keep returning the old cached values.
            foreach (string strField in strFields)
            {
                GDEDataManager.ResetToDefault(strKey, strField);
            }
            LoadAll();
        }

        private void LoadAll()
        {
            _strCoins = GDEDataManager.Get<string>(strKey, "strCoins");
            _strBestScore = GDEDataManager.Get<string>(strKey, "strBestScore");
            _strBulletUpNeedCoin = GDEDataManager.Get<string>(strKey, "strBulletUpNeedCoin");
            _strPowerUpNeedCoin = GDEDataManager.Get<string>(strKey, "strPowerUpNeedCoin");
            _strWeightUpNeedCoin = GDEDataManager.Get<string>(strKey, "strWeightUpNeedCoin");
            _strEarnMoneyUpNeedCoin = GDEDataManager.Get<string>(strKey, "strEarnMoneyUpNeedCoin");
            _strLastGetCoinDatatime = GDEDataManager.Get<string>(strKey, "strLastGetCoinDatatime");
            _bIsAudio = GDEDataManager.Get<bool>(strKey, "bIsAudio");
            _nChooseTankIndex = GDEDataManager.Get<int>(strKey, "nChooseTankIndex");
            _nBulletLevel = GDEDataManager.Get<int>(strKey, "nBulletLevel");
            _nPowerLevel = GDEDataManager.Get<int>(strKey, "nPowerLevel");
            _nWeightLevel = GDEDataManager.Get<int>(strKey, "nWeightLevel");
            _nEarnMoneyLevel = GDEDataManager.Get<int>(strKey, "nEarnMoneyLevel");
            // The field is replaced by the list Get returns, so a reference to the old list kept
            // elsewhere no longer matches this field after ResetAll.
            bLockTankState = GDEDataManager.Get<List<bool>>(strKey, "bLockTankState");
        }
    }
}

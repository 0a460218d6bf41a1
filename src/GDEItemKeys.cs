namespace GameDataEditor
{
    /// <summary>
    /// Keys of the items in the game's data file.
    /// </summary>
    public static class GDEItemKeys
    {
        public const string UserDatas__userDatas = "userDatas";
    }
}

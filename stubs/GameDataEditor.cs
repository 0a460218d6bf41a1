// Stand-in for Game Data Editor (GameDataEditor): GDEDataManager reads the game's data file Resources/<name>.json for
// the starting values and the saved values from the data folder (GAME_DATA_DIR, else ~/.tankgame). A value set is
// kept while the game runs, as the engine's preferences keep it; Save writes the set values. The encrypted data file
// is refused: no decoder is written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        static readonly Dictionary<string, JsonObject> dicSaved = new Dictionary<string, JsonObject>();
        static JsonObject jsonDefaults, jsonSaved;
        static string strSavePath;

        public static bool Init(string dataFilePath, bool encrypted)
        {
            if (encrypted)
            {
                Debug.Log("GDEDataManager: the encrypted data file is not supported");
                return false;
            }
            jsonDefaults = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", dataFilePath + ".json"))).AsObject();
            string strDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (string.IsNullOrEmpty(strDir))
            {
                strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tankgame");
            }
            strSavePath = Path.GetFullPath(Path.Combine(strDir, dataFilePath + ".saved.json"));
            if (!dicSaved.TryGetValue(strSavePath, out jsonSaved))
            {
                jsonSaved = File.Exists(strSavePath) ? JsonNode.Parse(File.ReadAllText(strSavePath)).AsObject() : new JsonObject();
                dicSaved[strSavePath] = jsonSaved;
            }
            return true;
        }

        /// <summary>
        /// The saved value of an item's field, else the data file's.
        /// </summary>
        public static T Get<T>(string itemKey, string fieldName)
        {
            return (jsonSaved[itemKey]?[fieldName] ?? jsonDefaults[itemKey][fieldName]).Deserialize<T>();
        }

        public static void Set<T>(string itemKey, string fieldName, T value)
        {
            if (jsonSaved[itemKey] == null)
            {
                jsonSaved[itemKey] = new JsonObject();
            }
            jsonSaved[itemKey][fieldName] = JsonSerializer.SerializeToNode(value);
        }

        public static void ResetToDefault(string itemKey, string fieldName)
        {
            (jsonSaved[itemKey] as JsonObject)?.Remove(fieldName);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(strSavePath));
            File.WriteAllText(strSavePath, jsonSaved.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}

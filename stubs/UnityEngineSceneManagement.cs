// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): scenes are registered by name with the
// code that builds them, and a load happens at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> dicScenes = new Dictionary<string, Action>();
        static string strPending;

        /// <summary>
        /// The start's part: what the editor's scene file would hold, built in code.
        /// </summary>
        public static void Register(string sceneName, Action build) { dicScenes[sceneName] = build; }

        public static void LoadScene(string sceneName) { strPending = sceneName; }
        public static void LoadSceneAsync(string sceneName) { strPending = sceneName; }

        internal static void LoadPending()
        {
            string strName = strPending;
            strPending = null;
            if (strName == null)
            {
                return;
            }
            if (!dicScenes.TryGetValue(strName, out Action build))
            {
                Debug.Log("Scene '" + strName + "' couldn't be loaded: it is not registered");
                return;
            }
            Engine.LoadScene(build);
        }
    }
}

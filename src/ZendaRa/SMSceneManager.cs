using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZendaRa
{
    /// <summary>
    /// Loads scenes behind a fade and keeps the name of the scene loaded last.
    /// </summary>
    public class SMSceneManager : Singleton<SMSceneManager>
    {
        public string CurrentScene { get; private set; }

        public SMSceneManager()
        {
            CurrentScene = SceneManager.GetActiveScene().name;
        }

        public void LoadScreen(string sceneName)
        {
            SMFadeTransition.Play();
            SceneManager.LoadScene(sceneName);
            CurrentScene = sceneName;
        }
    }
}

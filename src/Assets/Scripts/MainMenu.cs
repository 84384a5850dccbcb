/*
 * Sets an 800 by 600 windowed resolution on start and loads the named scene when StartGame is
 * called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    void Start()
    {
        Screen.SetResolution(800, 600, false);
    }

    public void StartGame(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

}

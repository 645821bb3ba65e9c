/*
 * Switches scenes by build index 0, 1 or 2, or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void StartGame(){
        SceneManager.LoadScene(1);
    }

    public void LoadMainMenu(){
        SceneManager.LoadScene(0);
    }

    public void LoadEndScreen(){
        SceneManager.LoadScene(2);
    }

    public void ExitGame(){
        Application.Quit();
    }
}

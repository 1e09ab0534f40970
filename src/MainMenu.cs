/*
 * Menu button handlers: one loads the game scene, the other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene("Fly Away");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    
}

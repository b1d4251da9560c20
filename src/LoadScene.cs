/*
 * Back loads the scene named MainMenu, replacing all currently loaded scenes.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{
   public void Back()
   {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
   }
}

/*
 * GoToScene loads the scene whose name it is given, replacing the current ones.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NewScene : MonoBehaviour
{
    public void GoToScene(string s)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(s);
    }

    
}

/*
 * Reloads the scene at build index 0 when Restart is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartGame : MonoBehaviour {

    public void Restart()
    {
        SceneManager.LoadScene(0);
    }
}

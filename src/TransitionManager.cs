/*
 * Loads scenes by name or by the next build index; the persistent instance survives each load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionManager : CustomUnitySingletonPersistent<TransitionManager>
{
    public void nextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void navigateToScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}

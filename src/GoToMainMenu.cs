/*
 * Public hook that loads the Menu scene at once, with no fade or delay.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class GoToMainMenu : MonoBehaviour {

	public void OpenScene()
    {
        SceneManager.LoadScene("Menu");
    }
}

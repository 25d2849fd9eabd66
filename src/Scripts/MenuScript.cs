/*
 * Records the chosen level number in a static field, which survives scene loads, then loads that
 * level's scene; keypad Enter or Space picks level 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public static int level;
    void Update() {
        if (Input.GetKeyDown(KeyCode.KeypadEnter) ||
    Input.GetKeyDown(KeyCode.Space)) {
            playLevel1();
        }
    }

    public void playLevel1() {
        level = 1;
        SceneManager.LoadScene(0);
    }

    public void playLevel2() {
        level = 2;
        SceneManager.LoadScene(2);
    }

    public void playLevel3() {
        level = 3;
        SceneManager.LoadScene(3);
    }


    public void QuitGame() {
        Application.Quit();
    }
}

/*
 * Button handlers for the start menu. They load the Hub World scene, quit the application, and
 * show or hide the instructions object.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class startScreen : MonoBehaviour
{
    public GameObject instructions;

    public void PlayButton() {
        SceneManager.LoadScene("Hub World");
    }

    public void QuitButton() {
        Application.Quit();
    }

    public void ActivateInstructionsButton() {
        instructions.SetActive(true);
    }

    public void DeactiveInstructionsButton() {
        instructions.SetActive(false);
    }

}

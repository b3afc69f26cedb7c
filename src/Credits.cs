/*
 * Loads the Credits scene when this object's collider is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{
    private void OnMouseDown() {
        SceneManager.LoadScene("Credits");
    }
}

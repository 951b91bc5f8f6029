/*
 * Reloads the current scene when an object on layer 6 enters this trigger, which restarts the
 * level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoseCollider : MonoBehaviour
{
    private void OnTriggerEnter(Collider cldr)
    {
        if (cldr.gameObject.layer == 6)
        {
            EndGame();
        }
    }

    private void EndGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}

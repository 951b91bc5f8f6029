/*
 * Loads the next scene in build order when an object on layer 6 enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndPortal : MonoBehaviour
{
    Collider cldr;

    // Start is called before the first frame update
    void Start()
    {
        cldr = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider cldr)
    {
        if (cldr.gameObject.layer == 6)
        {
            EndGame();
        }
    }

    private void EndGame()
    {
        // Adding 1 to the build index makes the scene order in the build settings the level order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    [SerializeField] private GameObject _optionsCanvas;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void NextScene()
    {
        // Past the last build index, LoadScene fails and nothing loads.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

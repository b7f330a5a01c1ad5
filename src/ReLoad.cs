/*
 * Restarts the active scene when R is pressed or when this object's trigger meets a collider
 * tagged Danger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReLoad : MonoBehaviour
{
    private BoxCollider2D bc;
    void Start()
    {
        bc = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            // R reloads the scene by name and the trigger path by build index; both load the
            // active scene again.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    // 用于重载当前场景
    public void ReloadCurrentScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.CompareTag("Danger"))
        {
            //重载当前场景
            ReloadCurrentScene();
        }
    }
}

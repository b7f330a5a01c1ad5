/*
 * A door that counts as locked while GameObject.Find returns an object named Key. When the player
 * touches it unlocked, it loads the next scene in build order. Escape quits the game at any time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextDoor : MonoBehaviour
{
    public bool isLocked;
    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        // The lock is polled every frame, so it follows whether the key object exists without any
        // link between the two scripts.
        if(GameObject.Find("Key") != null)
        {
            isLocked = true;
        }
        else if(GameObject.Find("Key") == null)
        {
            isLocked = false;
        }
        anim.SetBool("IsLocked", isLocked);

        //点击ESC退出游戏
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Example: with active index 2 and three scenes in build settings, the next index is 3, which
    /// is not below 3, so the game quits.
    /// </summary>
    public void LoadNextScene()
    {
        // The last scene quits instead of wrapping.
        int nextSceneIndex = SceneManager.GetActiveScene().buildIndex + 1;
        //判断后续是否还有场景
        if (nextSceneIndex < SceneManager.sceneCountInBuildSettings)
        {
            //加载下一个场景
            SceneManager.LoadScene(nextSceneIndex);
        }
        else
        {
            Application.Quit();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.CompareTag("Player")&& !isLocked)
        {
            LoadNextScene();
        }
    }
}

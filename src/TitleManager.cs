/*
 * Waits on the title screen for Space, fires the animator's Start trigger once, and exposes
 * ChangeScene to load the OS scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{

    [SerializeField]
    private Animator m_titleAnimator;

    /// <summary>
    /// Guards Update so repeated Space presses fire the Start trigger only once; nothing resets it.
    /// </summary>
    bool bIsStartingUp;

    // Use this for initialization
    void Start()
    {
        m_titleAnimator = GetComponent<Animator>();
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene("OS");
    }

    private void StartUp()
    {
        m_titleAnimator.SetTrigger("Start");
    }

    // Update is called once per frame
    void Update()
    {
        if ((Input.GetKeyDown(KeyCode.Space)) && !bIsStartingUp)
        {
            bIsStartingUp = true;
            StartUp();
        }
    }
}

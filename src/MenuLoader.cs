/*
 * Splash loader that scales the screen object to the camera, then after 0.25 s plays a sound and
 * starts loading the "MainMenu" scene additively. Update steps through stages gated by flags. Once
 * loading is done it disables its audio listener and waits until 1.5 s after the load began. It
 * then fades out for 0.25 s, fades back in, and deactivates its camera, screen and own object.
 */
using UnityEngine;
using Synobex;

public class MenuLoader : MonoBehaviour {
    public Transform screen;
    public Camera myCamera;
    public AudioSource myAudio;
    public GameObject audioListerner;

    AsyncOperation asyncOperation;
    bool mainMenuLoaded=false;
    float timeStarted;
    bool fadeOutStarted;
    float removeAt;
    bool soundPlayed = false;
    
    // Use this for initialization
    void Start () {
        timeStarted = Time.time;
        HelperScreen.ScaleToScreenPerspective(screen, myCamera);
        soundPlayed = false;
        fadeOutStarted = false;
        mainMenuLoaded = false;
    }

    private void LoadMainMenu()
    {
        // Resetting the clock makes the 1.5 s wait count from the load request, not from Start.
        timeStarted = Time.time;
        asyncOperation = Application.LoadLevelAdditiveAsync("MainMenu");
    }
	void Update () {

        
        if (!soundPlayed)
        {
            
            if (Time.time - timeStarted > 0.25f)
            {
                soundPlayed = true;
                myAudio.Play();
                LoadMainMenu();
            }
            // Returning here keeps the later stages from reading asyncOperation before it is
            // assigned.
            return;
        }
        if (!mainMenuLoaded)
        {
            if (asyncOperation.isDone)
            {
                audioListerner.SetActive(false);
                if (!fadeOutStarted)
                {
                    if (Time.time - timeStarted > 1.5f)
                    {
                        Logger.Info("Fading out! ");
                        FaderInOut.Instance.FadeOut(0.25f);
                        // Deactivation waits until this fade-out has had its full 0.25 s.
                        removeAt = Time.time + 0.25f;
                        fadeOutStarted = true;
                    }
                }
                else
                {
                    
                    if (Time.time > removeAt) {
                        Logger.Info("Main Menu loaded! ");
                        FaderInOut.Instance.FadeIn(0.5f);
                        mainMenuLoaded = true;
                        myCamera.gameObject.SetActive(false);
                        screen.gameObject.SetActive(false);
                        this.gameObject.SetActive(false);
                    }
                    
                }
            }
            
        }
    }
}

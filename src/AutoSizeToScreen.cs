/*
 * Scales this object to cover the view of an orthographic camera, slightly oversized. It rescales
 * whenever the camera pixel size or the screen resolution changes. Scaling runs only in play mode.
 */
using UnityEngine;

public class AutoSizeToScreen : UpdateInEditor
{
    public Camera myCamera;
    int lastScreenX;
    int lastScreenY;

    int newScreenX;
    int newScreenY;

    int lastResolutionWidth;
    int lastResolutionHeight;

    int newResolutionWidth;
    int newResolutionHeight;

    internal override void MyStart()
    {
        if (Application.isPlaying)
        {
            MyInit();
        }
    }

    protected override void MyInit()
    {
        if (!myCamera)
        {
            return;
        }

        // Returns before the last sizes are recorded, so MyUpdate still sees a change and retries
        // every frame until 0.1 s after level load.
        if (Time.timeSinceLevelLoad < .1f)
        {
            return;
        }

        lastScreenX = myCamera.pixelWidth;
        lastScreenY = myCamera.pixelHeight;

        lastResolutionWidth = Screen.width;
        lastResolutionHeight = Screen.height;



        float nudge = 1.01f;


        // The nudge is applied once to the height and twice to the width. For example,
        // orthographicSize 5 on a 1920x1080 camera gives height 5*2*1.01 = 10.1 and width
        // 10.1*1920/1080*1.01 ≈ 18.14.
        float worldScreenHeight = myCamera.orthographicSize * 2 * nudge;
        float worldScreenWidth = (worldScreenHeight * lastScreenX / lastScreenY) * nudge;




        //safety net!
        if (float.IsNaN(worldScreenWidth))
        {
            Logger.Info("1");
            return;
        }
        if (worldScreenWidth > 1000)
        {
            Logger.Info("2");
            return;
        }
        if (worldScreenWidth < .01f)
        {
            Logger.Info("3");
            return;
        }

        if (float.IsNaN(worldScreenHeight))
        {
            Logger.Info("4");
            return;
        }
        if (worldScreenHeight > 1000)
        {
            Logger.Info("5");
            return;
        }
        if (worldScreenHeight < .01f)
        {
            Logger.Info("6");
            return;
        }

        // This line is reached only when both sizes are finite and between 0.01 and 1000.
        // Otherwise the scale is left as it was; because the last sizes are already recorded,
        // nothing retries until they change again.
        Vector3 newScale = new Vector3(worldScreenWidth, worldScreenHeight, 1);

        try
        {
            transform.localScale = newScale;
        }
        catch (System.Exception e)
        {
            Logger.Warning(e.ToString());
        }
    }

    void Update()
    {
        if (Application.isPlaying)
        {
            MyUpdate();
        }
    }

    protected override void MyUpdate()
    {
        if (!myCamera)
        {
            return;
        }

        newScreenX = myCamera.pixelWidth;
        newScreenY = myCamera.pixelHeight;

        // A change in camera pixel size and a change in screen resolution each rescale, so both
        // can call MyInit in the same frame.
        if (lastScreenX != newScreenX || lastScreenY != newScreenY)
        {
            MyInit();
        }

        newResolutionWidth = Screen.width;
        newResolutionHeight = Screen.height;

        if (lastResolutionWidth != newResolutionWidth || lastResolutionHeight != newResolutionHeight)
        {
            MyInit();
        }
    }
}

/*
 * Each play-mode frame, places this object 400 units beyond the camera's near plane and scales it
 * to fill the perspective view at that depth, 2% oversized.
 */
using UnityEngine;

public class AutoSizeToScreen_Perspective : UpdateInEditor
{
    const float nudge = 1.02f;

    public Camera myCamera;

    void Awake()
    {
        if (Application.isPlaying)
        {
            MyInit();
        }
    }

    void Update()
    {
        if (Application.isPlaying)
        {
            MyUpdate();
        }
    }

    protected override void MyInit()
    {

    }

    protected override void MyUpdate()
    {
        Camera cam = myCamera;

        float dist = cam.nearClipPlane + 400f;

        transform.position = cam.transform.position + (cam.transform.forward * dist);

        // The view height at distance d is 2·d·tan(fov/2). For example, fov 60 and near plane 0.3
        // give d = 400.3 and a height of about 462.2, which the nudge raises to about 471.5.
        float screenHeightInWorld = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad * 0.5f) * dist * 2f;

        transform.localScale = new Vector3(screenHeightInWorld * cam.aspect * nudge, screenHeightInWorld * nudge, 1f);
    }
}

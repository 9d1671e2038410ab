/*
 * Uses the same trigger-locked prompt as ToolTip but without a testCollider gate, so only the
 * understood flag silences the enter and stay handlers. The first player-layer collider to enter
 * is tracked by instance id, the box width becomes 1.65 while it is tracked, grab and an input
 * icon appear, and pull follows the held input. When that collider exits, or ToolTipUnderstood is
 * called, everything is hidden and the box is restored. OnInit caches the BoxCollider2D and its
 * default size, and must run before any trigger event.
 */
using UnityEngine;
using Synobex;

public class ToolTip_Base : AResetMe {

    public GameObject pull;
    public GameObject grab;
    public GameObject button_Xbox;
    public GameObject button_Ps3;
    public GameObject button_Mac;
    public GameObject button_Windows;
    public bool debug;

    Vector2 defaultColSize;
    BoxCollider2D myCollider;

    /// <summary>
    /// Set only by ToolTipUnderstood and cleared only by MyReset; while it is set, all three
    /// trigger handlers return at once.
    /// </summary>
    internal bool isActionUnderstood;
    int colliderId;
    bool isInCollider;

    internal void ToolTipUnderstood(){
        isActionUnderstood = true;
        Reset();
    }

    public override void OnInit()
    {
        myCollider = GetComponent<BoxCollider2D>();
        defaultColSize = myCollider.size;
        MyReset();
    }

    public override void MyReset()
    {
        isActionUnderstood = false;
        Reset();
    }

    /// <summary>
    /// Shared by the exit, reset and understood paths: deactivates every prompt and icon, forgets
    /// the tracked collider and restores the box size.
    /// </summary>
    void Reset(){
        grab.SetActive(false);
        pull.SetActive(false);
        button_Xbox.SetActive(false);
        button_Ps3.SetActive(false);
        button_Mac.SetActive(false);
        button_Windows.SetActive(false);
        colliderId = -1;
        isInCollider = false;
        myCollider.size = defaultColSize;

    }

    void OnTriggerStay2D(Collider2D other){
        if(isActionUnderstood){
            return;
        }
        if(other.gameObject.layer!=Globals.layer_Player){
            return;
        }

        // Only the collider locked in on enter drives the pull prompt.
        int id = other.GetInstanceID();
        if(id != colliderId){
            return;
        }

        DummyEntityPlayer dummy = other.GetComponent<DummyEntityPlayer>();
        if(!dummy){
            return;
        }
        
        EntityPlayer player = dummy.player;

        if(player.input.IsPullHeld()){
            pull.SetActive(true);
        }else{
            pull.SetActive(false);
        }

    }

    void OnTriggerExit2D(Collider2D other){
        if(isActionUnderstood){
            return;
        }
        if(other.gameObject.layer!=Globals.layer_Player){
            return;
        }
        int id = other.GetInstanceID();
        if(id != colliderId){
            return;
        }
        if(debug){
            Logger.Info("ToolTip > Out");
        }
        Reset();

    }

    void OnTriggerEnter2D(Collider2D other){

        if(isActionUnderstood){
            return;
        }
        if(other.gameObject.layer!=Globals.layer_Player){
            return;
        }

        int id = other.GetInstanceID();
        // Once a collider is tracked, others entering are ignored; the tracked one re-entering
        // shows the prompt again.
        if(isInCollider){
            if(id != colliderId){
                return;
            }
        }else{
            if(debug){
                Logger.Info("ToolTip > In");
            }
            // Only the width changes; the height stays at its default.
            myCollider.size = new Vector2(1.65f, defaultColSize.y);
            colliderId = id;
            isInCollider = true;

        }

        grab.SetActive(true);

        // Xbox and PlayStation consoles map straight to their icons.
        switch(Application.platform){
            case RuntimePlatform.XBOX360: button_Xbox.SetActive(true); break;
            case RuntimePlatform.XboxOne: button_Xbox.SetActive(true); break;

            case RuntimePlatform.PS3: button_Ps3.SetActive(true); break;
            case RuntimePlatform.PS4: button_Ps3.SetActive(true); break;

            default:
                SetDeviceButton();
                break;
        }

    }

    /// <summary>
    /// A device name containing "Null" means no gamepad, so a keyboard icon is chosen from the
    /// platform: Windows for Windows and Linux, Mac for the three macOS platforms, and nothing
    /// otherwise. Named devices get the PlayStation icon when the name contains "PlayStation", and
    /// the Xbox icon for everything else.
    /// </summary>
    void SetDeviceButton(){
        string name = InControl.InputManager.ActiveDevice.Name;
        if(debug){
            Logger.Info("INPUT > Connected controller " + name);
        }

        if(!name.Contains("Null")){

            if(name.Contains("PlayStation")){
                button_Ps3.SetActive(true);
            }else if(name.Contains("XBox")){
                button_Xbox.SetActive(true);
            }else{
                button_Xbox.SetActive(true);
            }
        }else{
            if(debug){
                Logger.Info("INPUT > Unknow or no controller detected.");
            }
            switch(Application.platform){
                case RuntimePlatform.WindowsEditor: IsWindows(); break;
                case RuntimePlatform.WindowsPlayer: IsWindows(); break;

                case RuntimePlatform.OSXPlayer: IsMac(); break;
                case RuntimePlatform.OSXEditor: IsMac(); break;
                case RuntimePlatform.OSXDashboardPlayer: IsMac(); break;

                case RuntimePlatform.LinuxPlayer: IsWindows(); break;
            }
        }

    }

    void IsWindows(){
        button_Windows.SetActive(true);

    }
    void IsMac(){
        button_Mac.SetActive(true);
    }

}

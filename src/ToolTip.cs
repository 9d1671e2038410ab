/*
 * Shows a grab prompt and one input icon while a player-layer collider is inside this trigger,
 * plus a pull prompt while that player holds pull. The first player collider to enter is locked in
 * by instance id, and the box widens to 1.65 until that collider exits. On exit, Reset hides
 * everything and restores the size. ToolTipUnderstood, called from ToolTip_Complete, marks the
 * hint as learned and hides it; MyReset clears that mark. OnInit must run before any trigger
 * event, because Reset needs the cached collider.
 */
using UnityEngine;
using Synobex;

public class ToolTip : AResetMe {

    public GameObject pull;
    public GameObject grab;
    public GameObject button_Xbox;
    public GameObject button_Ps3;
    public GameObject button_Mac;
    public GameObject button_Windows;
    public TestCollider testCollider;
    public bool debug;

    Vector2 defaultColSize;
    BoxCollider2D myCollider;

    internal bool isActionUnderstood;
    /// <summary>
    /// -1 means no collider is tracked; isInCollider, not this value, decides whether a new
    /// collider can be locked in.
    /// </summary>
    int colliderId;
    bool isInCollider;

    internal void ToolTipUnderstood(){
        isActionUnderstood = true;
        Reset();
    }

    /// <summary>
    /// Counts as understood when flagged, and also whenever testCollider reports nothing inside. So
    /// the enter and stay handlers stay silent until that collider holds something.
    /// </summary>
    bool IsActionUnderstood(){
        if(isActionUnderstood){
            return true;
        }
        if(testCollider.IsColliderInside()){
            return false;
        }
        return true;
    }

    public override void OnInit()
    {
        myCollider = GetComponent<BoxCollider2D>();
        // Captured before MyReset, whose Reset writes defaultColSize back into the collider.
        defaultColSize = myCollider.size;
        MyReset();
    }

    public override void MyReset()
    {
        isActionUnderstood = false;
        Reset();
    }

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

    /// <summary>
    /// Runs every physics step for the tracked collider, so the pull prompt follows the held state;
    /// the collider must carry a DummyEntityPlayer or nothing changes.
    /// </summary>
    void OnTriggerStay2D(Collider2D other){
        if(other.gameObject.layer!=Globals.layer_Player){
            return;
        }
        if(IsActionUnderstood()){
            return;
        }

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
        // Checks only the flag, not testCollider, so leaving still resets the prompt while
        // testCollider is empty.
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

        if(IsActionUnderstood()){
            return;
        }
        if(other.gameObject.layer!=Globals.layer_Player){
            return;
        }

        int id = other.GetInstanceID();
        // A re-entry by the tracked collider shows the prompt again; other player colliders are
        // ignored while one is tracked.
        if(isInCollider){
            if(id != colliderId){
                return;
            }
        }else{
            if(debug){
                Logger.Info("ToolTip > In");
            }
            myCollider.size = new Vector2(1.65f, defaultColSize.y);
            colliderId = id;
            isInCollider = true;

        }

        grab.SetActive(true);

        // Consoles pick the icon by platform; every other platform asks the active input device.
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
    /// Device names containing "Null" fall back to a keyboard icon chosen by platform: Windows for
    /// Windows and Linux, Mac for macOS, and none for unlisted platforms. Any other device shows
    /// the PlayStation icon if its name contains "PlayStation", and the Xbox icon otherwise;
    /// Contains is case-sensitive.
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

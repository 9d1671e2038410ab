/*
 * A trigger-locked hint for jumping. While the first player-layer collider to enter stays tracked,
 * one input icon and one text label show: the console label when a gamepad icon is active, the
 * desktop label otherwise. The box widens to 1.65 while a collider is tracked. It is restored,
 * with every element hidden, when that collider exits, when ToolTipUnderstood is called, or on
 * MyReset, which also clears the understood flag. OnInit must run first to cache the BoxCollider2D
 * and its default size.
 */
using UnityEngine;
using Synobex;

public class ToolTip_Jump : AResetMe {

    public UnityEngine.UI.Text en_desktop;
    public UnityEngine.UI.Text en_console;
    public GameObject button_Xbox;
    public GameObject button_Ps3;
    public GameObject button_Mac;
    public GameObject button_Windows;
    public bool debug;

    Vector2 defaultColSize;
    BoxCollider2D myCollider;

    /// <summary>
    /// Set by ToolTipUnderstood; blocks all trigger handlers until MyReset clears it.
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
    /// Hides both labels as well as the icons, so an exit leaves nothing visible.
    /// </summary>
    void Reset(){
        en_desktop.gameObject.SetActive(false);
        en_console.gameObject.SetActive(false);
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

        int id = other.GetInstanceID();
        if(id != colliderId){
            return;
        }

        DummyEntityPlayer dummy = other.GetComponent<DummyEntityPlayer>();
        if(!dummy){
            return;
        }
        
        EntityPlayer player = dummy.player;

        player.input.IsPullHeld();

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

        // Tracking starts with the first player collider; entries from other colliders are ignored
        // until that one exits.
        int id = other.GetInstanceID();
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

        // Icons are picked before the labels, because the label choice reads which icons are
        // active.
        switch(Application.platform){
            case RuntimePlatform.XBOX360: button_Xbox.SetActive(true); break;
            case RuntimePlatform.XboxOne: button_Xbox.SetActive(true); break;

            case RuntimePlatform.PS3: button_Ps3.SetActive(true); break;
            case RuntimePlatform.PS4: button_Ps3.SetActive(true); break;

            default:
                SetDeviceButton();
                break;
        }

        // The console text goes with a gamepad's icon, the desktop text with the keyboard.
        bool gamepad = button_Xbox.activeSelf || button_Ps3.activeSelf;
        en_console.gameObject.SetActive(gamepad);
        en_desktop.gameObject.SetActive(!gamepad);
    }

    /// <summary>
    /// A "Null" device name means no gamepad: Windows and Linux get the Windows icon, the macOS
    /// platforms get the Mac icon, and others get none, which leaves the desktop label showing.
    /// Other names show the PlayStation icon when they contain "PlayStation" and the Xbox icon
    /// otherwise, so any named device selects the console label.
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

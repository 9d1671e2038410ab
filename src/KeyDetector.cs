/*
 * Base for components that find which zone key covers their position and apply it. Each frame
 * while playing, MyUpdate checks for colliders at this object's XY position and picks the
 * highest-priority ZoneKey whose tag matches this object's tag. It passes that key's values to
 * ApplyNewKey only when the winning collider changes, and subclasses then blend toward it in
 * MixKeys. A player teleport clears the detection state so the next key applies without blending,
 * and a change in the camera's Z calls CameraHasChanged.
 */
using UnityEngine;

public abstract class KeyDetector : UpdateInEditor {

    Vector2 point = new Vector2(0f, 0f);
    Camera cameraGame;
    public LayerMask layerMask;
    /// <summary>
    /// Each scan sees at most six overlapping colliders; any more are ignored.
    /// </summary>
    Collider2D[] foundColliders = new Collider2D[6];
    internal Vector3 lastCameraPosition { get; private set; }
    internal Synobex.ZoneKeyValue currentKey { get; private set; }
    internal Synobex.ZoneKeyValue previousKey { get; private set; }

    private EntityPlayer player;
    private Transform myTransform;
    private Transform cameraTransform;
    private bool firstKeyDetected;
    private bool hasKey;
    protected bool useDefaultKeyWhenNoCollider;
    protected bool updateInEditor;


    bool initSucced;
    Collider2D currentCollider = null;
    internal abstract Synobex.ZoneKeyValue GetDefaultKey();


    #region Monobehaviour
    void Awake() {
        if (Application.isPlaying) {
            MyInit();
        }
    }
    void Update() {
        if (Application.isPlaying) {
            MyUpdate();
        }
    }
    #endregion

    protected override void MyInit() {
        // In edit mode, only subclasses that set updateInEditor before calling here get
        // initialized.
        if (Application.isPlaying == false && updateInEditor == false) {
            return;
        }
        GameObject cameraGo;
        if (Application.isPlaying) {
            GameObject playerGo = Synobex.GoRegistry.Find(Synobex.RegisterUniqueTag.player);
            player = playerGo.GetComponent<EntityPlayer>();
            player.OnTeleport += OnPlayerTeleport;


            cameraGo = Synobex.GoRegistry.Find(Synobex.RegisterUniqueTag.camera);
        } else {
            cameraGo = GameObject.Find("GameCamera");
        }
        

        if (cameraGo) {
            cameraGame = cameraGo.GetComponent<Camera>();
            // If no camera object is found, initSucced stays false and MyUpdate does nothing.
            initSucced = true;
        } else {
            initSucced = false;
            return;
        }
        myTransform = transform;
        cameraTransform = cameraGame.transform;
        lastCameraPosition = cameraTransform.position;

        CameraHasChanged();

        firstKeyDetected = false;
        hasKey = false;
        // Reset on every init, so a subclass that wants the default key must set this after
        // calling base.MyInit.
        useDefaultKeyWhenNoCollider = false;

        currentCollider = null;

    }

    /// <summary>
    /// Clearing firstKeyDetected gives the next applied key a blend time of zero; previousKey is
    /// kept.
    /// </summary>
    private void OnPlayerTeleport(object sender, System.EventArgs e) {
        firstKeyDetected = false;
        hasKey = false;
        currentKey = null;
        currentCollider = null;
        OnTeleport();
    }
    virtual protected void OnTeleport(){}

    private void OnDisable() {
        if (Application.isPlaying) {
            player.OnTeleport -= OnPlayerTeleport;
        }
    }

    protected override void MyUpdate() {
        if (initSucced == false) {
            return;
        }
        if (Application.isPlaying == false && updateInEditor == false) {
            return;
        }
        bool foundKey = ScanForNewKey();

        if (Application.isPlaying) {
            MixKeys();
        } else {
            EditorUpdate(foundKey);
        }

        CheckCameraMoved();

    }

    private void CheckCameraMoved() {
        // Only Z is compared, so moving the camera in X or Y does not call CameraHasChanged.
        if (lastCameraPosition.z != cameraTransform.position.z) {
            lastCameraPosition = cameraTransform.position;
            
            CameraHasChanged();
        }
    }

    virtual internal void CameraHasChanged() {

    }

    private void EditorUpdate(bool foundKey) {
    }
    private bool ScanForNewKey() {
        point.x = myTransform.position.x;
        point.y = myTransform.position.y;
        int foundColiderCount = Physics2D.OverlapPointNonAlloc(point, foundColliders, layerMask);
        if (foundColiderCount > 0) {
            int highestPriorityIndex = -1;
            // On a tie the first collider found wins, and keys with priority -1000 or lower never
            // win.
            int highestPriority = -1000;
            for (int i = 0; i < foundColiderCount; i++) {
                Collider2D col = foundColliders[i];
                if (CompareTag(col.tag)==false) {
                    continue;
                }
                ZoneKey key = col.GetComponent<ZoneKey>();
                if (key.priority > highestPriority) {
                    highestPriority = key.priority;
                    highestPriorityIndex = i;
                }
            }
            if (highestPriorityIndex >= 0) {
                Collider2D col = foundColliders[highestPriorityIndex];
                // While the detector stays inside the same collider, the method returns here and
                // the key is not applied again.
                if (currentCollider && col.GetInstanceID() == currentCollider.GetInstanceID()) {
                    return false;
                }
                currentCollider = col;
                if (currentKey != null) {
                    previousKey = currentKey;
                }
                currentKey = col.GetComponent<ZoneKey>().GetKeyValues();
                ApplyNewKey(currentKey);
                hasKey = true;
                return true;
            }
        }
        // Reached when nothing matched; without the default-key option the current key is kept.
        if (useDefaultKeyWhenNoCollider == false) {
            return false;
        }
        // The default key is already active after a detection, so it is not applied again.
        if (firstKeyDetected && hasKey == false) {
            return false;
        }

        currentCollider = null;
        if (currentKey != null) {
            previousKey = currentKey;
        }
        currentKey = GetDefaultKey();
        ApplyNewKey(currentKey);
        hasKey = false;

        return true;
    }

    internal float blendTime { get; private set; }

    virtual internal void ApplyNewKey(Synobex.ZoneKeyValue newKey, bool useBlend = true) {
        if (firstKeyDetected) {
            // Example: a key with blendTime 2 blends over 2 seconds, or over 0 when useBlend is
            // false. The first key after init or a teleport always applies at once.
            blendTime = useBlend ? newKey.blendTime : 0f;
        } else {
            blendTime = 0f;
            firstKeyDetected = true;
        }
    }

    virtual internal void MixKeys() {
    }
}

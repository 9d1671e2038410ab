/// <summary>
/// Base for zone components: priority decides between overlapping zones, and GetKeyValues supplies
/// the values.
/// </summary>
public abstract class ZoneKey : MonitorEditorUpdates {

    public int priority;
    public float blendTime = 1f;

    internal abstract Synobex.ZoneKeyValue GetKeyValues();
}

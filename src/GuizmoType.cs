/// <summary>
/// Marks what a gizmo stands for: electricity and its ends, handles, ladder handles, or rope parts.
/// </summary>
public enum GuizmoType
{
    None,
    Electricity,
    ElectricityStart,
    ElectricityEnd,
    Handle,
    HandleLadder,
    RopeGroup,
    RopePointA,
    RopePointB
}

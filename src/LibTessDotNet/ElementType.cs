namespace LibTessDotNet
{
    public enum ElementType
    {
        /// <summary>
        /// Polygons is 0, so a default ElementType value selects Polygons.
        /// </summary>
        Polygons,
        /// <summary>
        /// Connected polygons (those sharing an edge)
        /// </summary>
        ConnectedPolygons,
        BoundaryContours,

    }
}

namespace Ferr
{
    // Used to mark a script as being able to modify itself using the ProceduralMeshEditor.
    public interface IProceduralMesh
    {
        /// <summary>
        /// Read-only properties; implementers decide where the mesh and filter come from.
        /// </summary>
        UnityEngine.Mesh MeshData { get; }
        UnityEngine.MeshFilter MeshFilter { get; }

        // This should emit geometry into MeshFilter.sharedMesh and optionally MeshFilter.mesh
        void Build( bool aFullBuild );
    }
}

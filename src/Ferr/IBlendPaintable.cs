namespace Ferr
{
    // Used to mark a script as being able to paint blend data on meshes
    public interface IBlendPaintable
    {
        // Returns true if you wish to paint the object yourself
        bool OverridePainting { get; }

        // Set to paint, return false if this object cannot be painted
        void OnPaint( UnityEngine.Vector3 aBrushPoint, float aBrushSize, float aBrushStrength, UnityEngine.Color aColor );
        /// <summary>
        /// The bool result lets an object refuse painting; OnPaint is void and cannot report
        /// failure.
        /// </summary>
        bool OnSetPaintObject();

        // These control painting behaviour, such as mesh processing upon completion
        void OnBeginPaint();
        /// <summary>
        /// Paired with OnBeginPaint, bracketing the OnPaint calls of one painting session.
        /// </summary>
        void OnEndPaint();
    }
}

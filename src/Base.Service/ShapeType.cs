namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Shape of a measurement area.
    /// </summary>
    public enum ShapeType
    {
        RECTANGLE,
        ELLIPSE,
        /// <summary>
        /// The processor always treats ShapePoints as a polygon, so an ellipse is given by its
        /// outline points.
        /// </summary>
        POLYGON
    }
}

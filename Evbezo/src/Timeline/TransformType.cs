namespace Evbezo.Timeline
{
    /// <summary>
    /// The transform kinds Cartoon.GetTrf builds.
    /// </summary>
    public enum TransformType
    {
        Translate,
        Rotate,
        Scale,
        Skew,
        Coposition,
    }
}

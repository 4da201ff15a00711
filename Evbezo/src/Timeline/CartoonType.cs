namespace Evbezo.Timeline
{
    /// <summary>
    /// What Cartoon.Actions animates; None builds an empty storyboard.
    /// </summary>
    public enum CartoonType
    {
        None,
        Opacity,
        Width,
        Height,
        Background,
        Fill,
        Stroke,
        Foreground,
        Transform,
        Projection,
    }
}

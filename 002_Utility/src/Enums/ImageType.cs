namespace Utility.Enums
{
    /// <summary>
    /// Implicit values, so reordering changes what a sent number means.
    /// </summary>
    public enum ImageType
    {
        JPEG,
        PNG,
        WEBP
    }
}

namespace AlreRia.Core.Localization
{
    /// <summary>
    /// Anchor of the localized texts in Strings.resx, read through a ResourceManager.
    /// </summary>
    public class Strings
    {
    }
}

global using Translation = Zalravel.MemoCard.Localization.Resources;

namespace Zalravel.MemoCard.Helpers.Resource
{
    /// <summary>
    /// The name XAML looks up for {resource:Translate Key}; it binds like TranslateExtensions.
    /// </summary>
    public class TranslateExtension : TranslateExtensions
    {
    }

    public static class TranslationStringExtensions
    {
        /// <summary>
        /// "Key".GetTranslation() reads the key's text as TranslateExtensions.GetTranslation does.
        /// </summary>
        public static string GetTranslation(this string resourceKey)
        {
            return TranslateExtensions.GetTranslation(resourceKey);
        }
    }
}

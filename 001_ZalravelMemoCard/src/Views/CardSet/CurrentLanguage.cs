/*
 * Serves the AddCardSetPage texts as static getters. Translated entries call
 * TranslateExtensions.GetTranslation on every read instead of caching, and the "Colon" entries
 * append ":" to that text. Literal entries return their string as written. Two small helper
 * classes follow: one returns an x:Name from a method, the other turns a message into bytes.
 */
using System.Text;
using Zalravel.MemoCard.Helpers.Resource;

namespace Zalravel.MemoCard.Views.CardSet
{
    /// <summary>
    /// Texts of the AddCardSetPage, read through x:Static; each follows the current app language.
    /// </summary>
    public static class CurrentLanguage
    {
        /// <summary>
        /// Each read runs a fresh lookup by key, so a language switch shows up the next time the
        /// page reads this.
        /// </summary>
        public static string CreateNewCardSetPageTitle => TranslateExtensions.GetTranslation("CreateNewCardSet");
        /// <summary>
        /// Literal values such as this one never go through a translation lookup, so they read the
        /// same in every app language.
        /// </summary>
        public static string ChooseThumbnailImage => "Thumbnail";
        public static string AttachedFileNameColon => "File:";
        public static string RemoveImg => "Remove";
        /// <summary>
        /// The colon is added after translation, so a key whose text is "Folder" yields "Folder:".
        /// </summary>
        public static string FolderColon => TranslateExtensions.GetTranslation("SelectFolder") + ":";
        public static string CardSetNameColon => TranslateExtensions.GetTranslation("CardSetName") + ":";
        public static string CardSetDescColon => TranslateExtensions.GetTranslation("Description") + ":";
        public static string MainCategoryColon => TranslateExtensions.GetTranslation("MainCategory") + ":";
        public static string SubCategoryColon => TranslateExtensions.GetTranslation("SubCategory") + ":";
        public static string SelectedLanguageColon => TranslateExtensions.GetTranslation("AddedInLanguage") + ":";
        public static string PrivateAccessColon => TranslateExtensions.GetTranslation("PrivateCardSet") + ":";
        public static string Private => TranslateExtensions.GetTranslation("ButtonPrivate");
        public static string PublicAccessColon => TranslateExtensions.GetTranslation("PublicCardSet") + ":";
        public static string Public => TranslateExtensions.GetTranslation("ButtonPublic");
        public static string ScreenshotsColon => "Screenshots:";
        public static string ChooseScreenshots => "Screenshots";
        public static string Submit => TranslateExtensions.GetTranslation("ButtonSave");
        public static string Cancel => TranslateExtensions.GetTranslation("ButtonCancel");
        /// <summary>
        /// Reads the "InformationTitle" key rather than a key of its own name.
        /// </summary>
        public static string RemovedHighResImg => TranslateExtensions.GetTranslation("InformationTitle");
        public static string RemovedHighResImgMsg => "The image was removed.";
        public static string OK => "OK";

        /// <summary>
        /// x:Name of the description editor.
        /// </summary>
        public static string TypeMessage => "descriptionEditor";
    }

    public static class GettersForPropertyBindings
    {
        /// <summary>
        /// x:Name of the label that removes the attached image.
        /// </summary>
        public static string RemoveImgLabel() => "removeImgLabel";
    }

    /// <summary>
    /// The bytes depend only on message, encoded as UTF-8: "OK" gives two bytes, 0x4F and 0x4B, and
    /// a non-ASCII letter takes two or more bytes.
    /// </summary>
    public static class ConvertToByteCode
    {
        /// <summary>
        /// The bytes of the message the image picker sends; the file name stays with the caller.
        /// </summary>
        public static byte[] StringToByte(string message, string fileName) => Encoding.UTF8.GetBytes(message);
    }
}

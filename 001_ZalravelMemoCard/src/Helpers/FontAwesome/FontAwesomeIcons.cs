namespace Zalravel.MemoCard.Helpers.FontAwesome
{
    /// <summary>
    /// Font Awesome glyphs used by name from XAML.
    /// </summary>
    public static class FontAwesomeIcons
    {
        public const string Search = "\uf002";
    }
}

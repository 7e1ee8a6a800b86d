using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zalravel.MemoCard.Core.Helper
{
	public static class TextHighlighter
	{
		/// <summary>
		/// Marks every keyword, also inside words, with the search colour.
		/// </summary>
		public static string HighlightKeyWords(string text, string keywords)
		{
			return HighlightKeyWords(text, keywords, "yellow", false);
		}

		/// <summary>
		/// Returns text unchanged if any argument is null or empty; cssClass is used as a
		/// background colour value.
		/// </summary>
		public static string HighlightKeyWords(string text, string keywords, string cssClass, bool fullMatch)
		{
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(keywords) || string.IsNullOrEmpty(cssClass))
            {
                return text;
            }
            var splitKeywords = keywords.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Where(word => !string.IsNullOrWhiteSpace(word));

			if(!fullMatch)
			{
				// Keywords are matched as plain text, such as "." or "(", and never inside a tag, so
				// a later keyword leaves the spans of an earlier one intact; "$0" keeps the original
				// casing of each match.
				return splitKeywords.Select(word => Regex.Escape(word.Trim()) + "(?![^<]*>)")
					.Aggregate(text, (current, pattern) => Regex.Replace(current, pattern,
						$"<span style=\"background-color:{cssClass}\">{"$0"}</span>", RegexOptions.IgnoreCase));
			}
			else
			{
				// Word boundaries restrict matches to whole words, e.g. "cat" matches in "a cat"
				// but not in "category".
				return splitKeywords.Select(word => @"\b" + $"{Regex.Escape(word.Trim())}" + @"\b(?![^<]*>)")
					.Aggregate(text, (current, pattern) => Regex.Replace(current, pattern,
						$"<span style=\"background-color:{cssClass}\">{"$0"}</span>", RegexOptions.IgnoreCase));
			}
		}
	}
}

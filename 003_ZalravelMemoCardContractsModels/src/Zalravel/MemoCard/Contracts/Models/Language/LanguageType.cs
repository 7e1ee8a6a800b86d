/*
 * Pairs an id with type text; ToString returns Type, so converting the object to a string gives
 * that text.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models.Language
{
    public class LanguageType
    {
        public int Id { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            return Type;
        }
    }
}

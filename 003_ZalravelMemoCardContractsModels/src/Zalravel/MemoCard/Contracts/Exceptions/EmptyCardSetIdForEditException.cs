/*
 * Exception type with the two common constructors, one empty and one taking a message; it adds no
 * state of its own.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Exceptions
{
    public class EmptyCardSetIdForEditException : Exception
    {
        public EmptyCardSetIdForEditException()
        {
        }
        public EmptyCardSetIdForEditException(string message) : base(message)
        {
        }

    }
}

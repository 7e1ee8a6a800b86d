/*
 * Public card set search. SearchFilterInput holds the filter and paging state.
 * PublicCardSetPayload returns the matching CardSetInfoPublic rows together with that filter, so
 * total counts and the current page come back with the results.
 */
using System.Collections.Generic;
using System;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class CardSetInfoPublic
    {
        public Guid CardSetId { get; set; }
        public string CardSetName { get; set; }
        public string CardSetDesc { get; set; }
        public int? CardCount { get; set; }
        public int? HasDescription { get; set; }
        public string LanguageName { get; set; }
        public string RootCategory { get; set; }
        public string ChildCategory { get; set; }
    }

    public class PublicCardSetPayload
    {
        public List<CardSetInfoPublic> Result { get; set; }
        public SearchFilterInput SearchFilter { get; set; }
    }

    public class SearchFilterInput
    {
        public int RootCategory { get; set; }
        public int ChildCategory { get; set; }
        /// <summary>
        /// A new filter starts at page 1 with 30 items per page unless the caller changes them.
        /// </summary>
        public int CardPerPageSelected { get; set; } = 30;
        public int Page { get; set; } = 1;
        public string SearchText { get; set; }
        public int SelectedLanguage { get; set; }
        public int TotalPageCount { get; set; }
        public int TotalItemFound { get; set; }
    }
}

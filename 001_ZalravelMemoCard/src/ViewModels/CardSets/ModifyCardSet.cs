/*
 * Form model for creating or editing a card set. It holds the name, description, main and sub
 * category, language, folder, public flag and a validity flag for each required field. The
 * Validate methods set those flags, and the page can bind to them to show field errors.
 * ValidateCardSetEntry runs all four checks together and is true only when each one passes.
 */
namespace Zalravel.MemoCard.ViewModels.CardSets
{
    using System;
    using MemoCard.Contracts.Models;
    using MemoCard.Contracts.Models.Category;
    using MemoCard.Contracts.Models.Language;
    using MemoCard.ViewModels.Base;

    public class ModifyCardSet : ExtendedBindableObject
    {
        private Guid? _cardSetId;
        public Guid? CardSetId
        {
            get => _cardSetId;
            set
            {
                _cardSetId = value;
                RaisePropertyChanged(() => CardSetId);
            }
        }

        /// <summary>
        /// The validity flags start as true, so no field shows an error before the first validation
        /// runs.
        /// </summary>
        private bool _isCardSetNameValid = true;
        public bool IsCardSetNameValid
        {
            get => _isCardSetNameValid;
            set
            {
                _isCardSetNameValid = value;
                // The flag properties notify through OnPropertyChanged by name, while the value
                // properties use RaisePropertyChanged with an expression.
                OnPropertyChanged(nameof(IsCardSetNameValid));
            }
        }
        private string _cardSetName;
        public string CardSetName
        {
            get => _cardSetName;
            set
            {
                _cardSetName = value;
                RaisePropertyChanged(() => CardSetName);
            }
        }
        private string _cardSetDesc;
        public string CardSetDesc
        {
            get => _cardSetDesc;
            set
            {
                _cardSetDesc = value;
                RaisePropertyChanged(() => CardSetDesc);
            }
        }

        private bool _isSelectedMainCategoryValid = true;
        public bool IsSelectedMainCategoryValid
        {
            get => _isSelectedMainCategoryValid;
            set
            {
                _isSelectedMainCategoryValid = value;
                OnPropertyChanged(nameof(IsSelectedMainCategoryValid));
            }
        }
        private MainCategory _selectedMainCategory;
        public MainCategory SelectedMainCategory
        {
            get => _selectedMainCategory;
            set
            {
                _selectedMainCategory = value;
                RaisePropertyChanged(() => SelectedMainCategory);
            }
        }

        private bool _isSelectedSubCategoryValid = true;
        public bool IsSelectedSubCategoryValid
        {
            get => _isSelectedSubCategoryValid;
            set
            {
                _isSelectedSubCategoryValid = value;
                OnPropertyChanged(nameof(IsSelectedSubCategoryValid));
            }
        }
        private SubCategory _selectedSubCategory;
        public SubCategory SelectedSubCategory
        {
            get => _selectedSubCategory;
            set
            {
                _selectedSubCategory = value;
                RaisePropertyChanged(() => SelectedSubCategory);
            }
        }

        private bool _isSelectedLanguageValid = true;
        public bool IsSelectedLanguageValid
        {
            get => _isSelectedLanguageValid;
            set
            {
                _isSelectedLanguageValid = value;
                OnPropertyChanged(nameof(IsSelectedLanguageValid));
            }
        }
        private LanguageType _selectedLanguage;
        public LanguageType SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                _selectedLanguage = value;
                RaisePropertyChanged(() => SelectedLanguage);
            }
        }

        /// <summary>
        /// The folder has no validity flag and no check, so a null folder still passes
        /// ValidateCardSetEntry.
        /// </summary>
        private CSFolder _selectedFolder;
        public CSFolder SelectedFolder
        {
            get => _selectedFolder;
            set
            {
                _selectedFolder = value;
                RaisePropertyChanged(() => SelectedFolder);
            }
        }
        private bool _isPublic;
        public bool IsPublic
        {
            get => _isPublic;
            set
            {
                _isPublic = value;
                RaisePropertyChanged(() => IsPublic);
            }
        }
        /// <summary>
        /// Each check is stored in a local before they are combined, so all four flags update. An
        /// early &amp;&amp; would skip the later checks. For example, with an empty name and no
        /// language, both the name and language flags turn false in one call.
        /// </summary>
        public bool ValidateCardSetEntry()
        {
            bool cardSetNameCheck = ValidateCardSetName();
            bool mainCategoryCheck = ValidateMainCategory();
            bool subCategoryCheck = ValidateSubCategory();
            bool languageCheck = ValidateLanguage();

            return cardSetNameCheck && mainCategoryCheck && subCategoryCheck && languageCheck;
        }
        /// <summary>
        /// A name of only spaces such as "   " counts as missing, the same as null or empty.
        /// </summary>
        public bool ValidateCardSetName()
        {
            IsCardSetNameValid = !string.IsNullOrWhiteSpace(CardSetName);
            return IsCardSetNameValid;
        }
        public bool ValidateLanguage()
        {
            IsSelectedLanguageValid = SelectedLanguage != null;
            return IsSelectedLanguageValid;
        }
        public bool ValidateMainCategory()
        {
            IsSelectedMainCategoryValid = SelectedMainCategory != null;
            return IsSelectedMainCategoryValid;
        }
        public bool ValidateSubCategory()
        {
            IsSelectedSubCategoryValid = SelectedSubCategory != null;
            return IsSelectedSubCategoryValid;
        }
    }
}

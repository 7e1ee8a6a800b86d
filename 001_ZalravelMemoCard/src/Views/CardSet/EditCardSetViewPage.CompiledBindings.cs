/*
 * Static accessor functions that read and write properties on an EditCardSetViewModel, plus the
 * element-loading routine for EditCardSetViewPage. Each bound property gets a Get function and,
 * for most, a Set function. Each Get returns a (value, bool) tuple whose flag is true only when
 * every object on the path was reached, so a null link yields (default, false) rather than an
 * exception. Set functions walk the same path and silently do nothing when a link is null. The
 * Source functions hand back the objects along each path, the view model and sometimes its
 * ModifyCardSet or SelectedMainCategory, so callers know which objects to watch for changes.
 */
using Zalravel.MemoCard;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.CardSet {
    public partial class EditCardSetViewPage : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Parses and applies this page's XAML at runtime through Xamarin.Forms' LoadFromXaml,
        /// keyed by the page type, so the named elements exist only after this call.
        /// </summary>
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(EditCardSetViewPage));
        }
        /// <summary>
        /// One-step path: the Folders collection sits directly on the view model, so only the view
        /// model itself is null-checked.
        /// </summary>
        private static global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.CSFolder>, bool> GetFolders(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel target = viewModel;
            
            // The flag reports that the path was reachable, not that the value is non-null: a view
            // model whose Folders is null still yields (null, true), while a null view model
            // yields (null, false).
            if ((object)viewModel != null)
               return new global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.CSFolder>, bool>(target . Folders, true);
            else
               return default(global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.CSFolder>, bool>);
        }
        
        /// <summary>
        /// Replaces the whole collection reference on the view model; with a null view model the
        /// value is dropped without error.
        /// </summary>
        private static void SetFolders(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.CSFolder> value) {
            global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel target = viewModel;

            if ((object)viewModel != null) {
                target . Folders = value;
                return;
            }
        }
        
        /// <summary>
        /// Only the view model is returned, because it is the single object whose Folders property
        /// can change under this path.
        /// </summary>
        private static global::System.Object FoldersSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Two-step path, view model then ModifyCardSet then SelectedFolder; the intermediate is
        /// held as object and cast at each step.
        /// </summary>
        private static global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.CSFolder, bool> GetSelectedFolder(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::System.Object target = viewModel;
            
            if ((object)viewModel != null) {
                // This cast requires the view model to be a CardSetBase at runtime, otherwise it
                // throws InvalidCastException instead of reporting a broken path.
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                // When ModifyCardSet is null, control falls through to the default tuple, so the
                // caller sees (null, false).
                if (target != null)
                   return new global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.CSFolder, bool>(((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).SelectedFolder, true);
            }
            
            // Shared fallback for both a null view model and a null ModifyCardSet.
            return default(global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.CSFolder, bool>);
        }
        
        /// <summary>
        /// Writes into the ModifyCardSet object, not onto the view model, so a null ModifyCardSet
        /// makes the write a no-op.
        /// </summary>
        private static void SetSelectedFolder(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, global::Zalravel.MemoCard.Contracts.Models.CSFolder value) {
            global::System.Object target = viewModel;

            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null) {
                    ((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).SelectedFolder = value;
                    return;
                }
            }
        }
        
        /// <summary>
        /// First watched object of the SelectedFolder path; a change of the view model's
        /// ModifyCardSet reference is seen here.
        /// </summary>
        private static global::System.Object SelectedFolderSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Second watched object of the SelectedFolder path. Unlike the getters there is no null
        /// check, so viewModel must be non-null here or a NullReferenceException results.
        /// </summary>
        private static global::System.Object SelectedFolderModifyCardSet(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel . ModifyCardSet ;
        }
        
        /// <summary>
        /// Example: with ModifyCardSet.CardSetName set to "Verbs" this returns ("Verbs", true);
        /// with ModifyCardSet null it returns (null, false).
        /// </summary>
        private static global::System.ValueTuple<string, bool> GetCardSetName(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::System.Object target = viewModel;
            
            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null)
                   return new global::System.ValueTuple<string, bool>(((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).CardSetName, true);
            }
            
            return default(global::System.ValueTuple<string, bool>);
        }
        
        /// <summary>
        /// Text typed into the name field lands on ModifyCardSet.CardSetName; nothing is stored
        /// when ModifyCardSet is null.
        /// </summary>
        private static void SetCardSetName(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, string value) {
            global::System.Object target = viewModel;

            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null) {
                    ((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).CardSetName = value;
                    return;
                }
            }
        }
        
        /// <summary>
        /// Watches the view model for a replaced ModifyCardSet reference on the CardSetName path.
        /// </summary>
        private static global::System.Object CardSetNameSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Watches ModifyCardSet for CardSetName changes; needs a non-null view model.
        /// </summary>
        private static global::System.Object CardSetNameModifyCardSet(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel . ModifyCardSet ;
        }
        
        /// <summary>
        /// Same two-step shape as GetCardSetName, reading CardSetDesc from ModifyCardSet.
        /// </summary>
        private static global::System.ValueTuple<string, bool> GetCardSetDesc(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::System.Object target = viewModel;
            
            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null)
                   return new global::System.ValueTuple<string, bool>(((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).CardSetDesc, true);
            }
            
            return default(global::System.ValueTuple<string, bool>);
        }
        
        /// <summary>
        /// Description edits are written to ModifyCardSet.CardSetDesc, and skipped without error
        /// when ModifyCardSet is null.
        /// </summary>
        private static void SetCardSetDesc(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, string value) {
            global::System.Object target = viewModel;

            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null) {
                    ((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).CardSetDesc = value;
                    return;
                }
            }
        }
        
        /// <summary>
        /// First watched object of the CardSetDesc path.
        /// </summary>
        private static global::System.Object CardSetDescSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Second watched object of the CardSetDesc path; viewModel must not be null.
        /// </summary>
        private static global::System.Object CardSetDescModifyCardSet(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel . ModifyCardSet ;
        }
        
        /// <summary>
        /// One-step path to the view model's CategoryType collection of MainCategory items.
        /// </summary>
        private static global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory>, bool> GetCategoryType(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel target = viewModel;
            
            if ((object)viewModel != null)
               return new global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory>, bool>(target . CategoryType, true);
            else
               return default(global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory>, bool>);
        }
        
        /// <summary>
        /// Swaps the view model's CategoryType reference; ignored for a null view model.
        /// </summary>
        private static void SetCategoryType(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory> value) {
            global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel target = viewModel;

            if ((object)viewModel != null) {
                target . CategoryType = value;
                return;
            }
        }
        
        /// <summary>
        /// The view model is the only object watched for CategoryType.
        /// </summary>
        private static global::System.Object CategoryTypeSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// The selected main category is read from ModifyCardSet, not from the view model itself.
        /// </summary>
        private static global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory, bool> GetSelectedMainCategory(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::System.Object target = viewModel;
            
            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null)
                   return new global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory, bool>(((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).SelectedMainCategory, true);
            }
            
            return default(global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory, bool>);
        }
        
        /// <summary>
        /// Stores the chosen main category on ModifyCardSet; a null ModifyCardSet drops the value.
        /// </summary>
        private static void SetSelectedMainCategory(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory value) {
            global::System.Object target = viewModel;

            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null) {
                    ((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).SelectedMainCategory = value;
                    return;
                }
            }
        }
        
        /// <summary>
        /// First watched object of the SelectedMainCategory path.
        /// </summary>
        private static global::System.Object SelectedMainCategorySource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Second watched object of the SelectedMainCategory path; viewModel must not be null.
        /// </summary>
        private static global::System.Object SelectedMainCategoryModifyCardSet(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel . ModifyCardSet ;
        }
        
        /// <summary>
        /// This path runs through the view model's own SelectedMainCategory property, whereas the
        /// main-category selection above is written to ModifyCardSet.SelectedMainCategory; the two
        /// are separate properties in this code.
        /// </summary>
        private static global::System.ValueTuple<global::System.Collections.Generic.List<global::Zalravel.MemoCard.Contracts.Models.Category.SubCategory>, bool> GetSubCategories(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::System.Object target = viewModel;
            
            if ((object)viewModel != null) {
                // Returns (null, false) until the view model's SelectedMainCategory is non-null;
                // the list itself may still be null with the flag true.
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).SelectedMainCategory;
                if (target != null)
                   return new global::System.ValueTuple<global::System.Collections.Generic.List<global::Zalravel.MemoCard.Contracts.Models.Category.SubCategory>, bool>(((global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory)target).SubCategories, true);
            }
            
            return default(global::System.ValueTuple<global::System.Collections.Generic.List<global::Zalravel.MemoCard.Contracts.Models.Category.SubCategory>, bool>);
        }
        
        /// <summary>
        /// Replaces the SubCategories list on the selected MainCategory object itself, so the
        /// change is visible to anything else holding that same category.
        /// </summary>
        private static void SetSubCategories(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, global::System.Collections.Generic.List<global::Zalravel.MemoCard.Contracts.Models.Category.SubCategory> value) {
            global::System.Object target = viewModel;

            if ((object)viewModel != null) {
                // With no main category selected on the view model, the write is skipped.
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).SelectedMainCategory;
                if (target != null) {
                    ((global::Zalravel.MemoCard.Contracts.Models.Category.MainCategory)target).SubCategories = value;
                    return;
                }
            }
        }
        
        /// <summary>
        /// First watched object of the SubCategories path.
        /// </summary>
        private static global::System.Object SubCategoriesSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Second watched object: the MainCategory whose SubCategories list is read; viewModel must
        /// not be null.
        /// </summary>
        private static global::System.Object SubCategoriesSelectedMainCategory(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel . SelectedMainCategory ;
        }
        
        /// <summary>
        /// Reads the sub-category choice from ModifyCardSet, with the same null handling as the
        /// other two-step getters.
        /// </summary>
        private static global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.Category.SubCategory, bool> GetSelectedSubCategory(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::System.Object target = viewModel;
            
            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null)
                   return new global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.Category.SubCategory, bool>(((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).SelectedSubCategory, true);
            }
            
            return default(global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.Category.SubCategory, bool>);
        }
        
        /// <summary>
        /// Stores the chosen sub-category on ModifyCardSet; a null ModifyCardSet drops it.
        /// </summary>
        private static void SetSelectedSubCategory(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, global::Zalravel.MemoCard.Contracts.Models.Category.SubCategory value) {
            global::System.Object target = viewModel;

            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null) {
                    ((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).SelectedSubCategory = value;
                    return;
                }
            }
        }
        
        /// <summary>
        /// First watched object of the SelectedSubCategory path.
        /// </summary>
        private static global::System.Object SelectedSubCategorySource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Second watched object of the SelectedSubCategory path; viewModel must not be null.
        /// </summary>
        private static global::System.Object SelectedSubCategoryModifyCardSet(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel . ModifyCardSet ;
        }
        
        /// <summary>
        /// One-step path to the view model's LanguageTypes collection.
        /// </summary>
        private static global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.Language.LanguageType>, bool> GetLanguageTypes(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel target = viewModel;
            
            if ((object)viewModel != null)
               return new global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.Language.LanguageType>, bool>(target . LanguageTypes, true);
            else
               return default(global::System.ValueTuple<global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.Language.LanguageType>, bool>);
        }
        
        /// <summary>
        /// Swaps the LanguageTypes reference on the view model; ignored when the view model is
        /// null.
        /// </summary>
        private static void SetLanguageTypes(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, global::System.Collections.ObjectModel.ObservableCollection<global::Zalravel.MemoCard.Contracts.Models.Language.LanguageType> value) {
            global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel target = viewModel;

            if ((object)viewModel != null) {
                target . LanguageTypes = value;
                return;
            }
        }
        
        /// <summary>
        /// The view model is the only object watched for LanguageTypes.
        /// </summary>
        private static global::System.Object LanguageTypesSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Reads the selected language from ModifyCardSet; (null, false) when either link is
        /// missing.
        /// </summary>
        private static global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.Language.LanguageType, bool> GetSelectedLanguage(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::System.Object target = viewModel;
            
            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null)
                   return new global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.Language.LanguageType, bool>(((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).SelectedLanguage, true);
            }
            
            return default(global::System.ValueTuple<global::Zalravel.MemoCard.Contracts.Models.Language.LanguageType, bool>);
        }
        
        /// <summary>
        /// Stores the selected language on ModifyCardSet; no effect when ModifyCardSet is null.
        /// </summary>
        private static void SetSelectedLanguage(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel, global::Zalravel.MemoCard.Contracts.Models.Language.LanguageType value) {
            global::System.Object target = viewModel;

            if ((object)viewModel != null) {
                target = ((global::Zalravel.MemoCard.ViewModels.CardSets.CardSetBase)target).ModifyCardSet;
                if (target != null) {
                    ((global::Zalravel.MemoCard.ViewModels.CardSets.ModifyCardSet)target).SelectedLanguage = value;
                    return;
                }
            }
        }
        
        /// <summary>
        /// First watched object of the SelectedLanguage path.
        /// </summary>
        private static global::System.Object SelectedLanguageSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Second watched object of the SelectedLanguage path; viewModel must not be null.
        /// </summary>
        private static global::System.Object SelectedLanguageModifyCardSet(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel . ModifyCardSet ;
        }
        
        /// <summary>
        /// Commands are only read: there is no matching setter, so this path is one-way from the
        /// view model.
        /// </summary>
        private static global::System.ValueTuple<global::System.Windows.Input.ICommand, bool> GetTogglePrivateCardSetCommand(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel target = viewModel;
            
            if ((object)viewModel != null)
               return new global::System.ValueTuple<global::System.Windows.Input.ICommand, bool>(target . TogglePrivateCardSetCommand, true);
            else
               return default(global::System.ValueTuple<global::System.Windows.Input.ICommand, bool>);
        }
        
        /// <summary>
        /// Watches the view model for a replaced TogglePrivateCardSetCommand.
        /// </summary>
        private static global::System.Object TogglePrivateCardSetCommandSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Returns the same TogglePrivateCardSetCommand as the accessor above; it is a second,
        /// independent accessor for that one property.
        /// </summary>
        private static global::System.ValueTuple<global::System.Windows.Input.ICommand, bool> GetTogglePrivateCardSetCommand2(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel target = viewModel;
            
            if ((object)viewModel != null)
               return new global::System.ValueTuple<global::System.Windows.Input.ICommand, bool>(target . TogglePrivateCardSetCommand, true);
            else
               return default(global::System.ValueTuple<global::System.Windows.Input.ICommand, bool>);
        }
        
        /// <summary>
        /// Watched object for the second TogglePrivateCardSetCommand accessor.
        /// </summary>
        private static global::System.Object TogglePrivateCardSetCommand2Source(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
        
        /// <summary>
        /// Returns the save command typed as the Xamarin.CommunityToolkit IAsyncCommand; read-only,
        /// with no setter.
        /// </summary>
        private static global::System.ValueTuple<global::Xamarin.CommunityToolkit.ObjectModel.IAsyncCommand, bool> GetSaveCardSetCommand(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel target = viewModel;
            
            if ((object)viewModel != null)
               return new global::System.ValueTuple<global::Xamarin.CommunityToolkit.ObjectModel.IAsyncCommand, bool>(target . SaveCardSetCommand, true);
            else
               return default(global::System.ValueTuple<global::Xamarin.CommunityToolkit.ObjectModel.IAsyncCommand, bool>);
        }
        
        /// <summary>
        /// Watches the view model for a replaced SaveCardSetCommand.
        /// </summary>
        private static global::System.Object SaveCardSetCommandSource(global::Zalravel.MemoCard.ViewModels.CardSets.EditCardSetViewModel viewModel)  {
            return (object)viewModel ;
        }
    }
}

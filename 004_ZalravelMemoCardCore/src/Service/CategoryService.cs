/*
 * Supplies a fixed two-level category catalogue as in-memory lists: eight main categories and
 * their subcategories, each with two numeric ids, a German display Name and a ResourceId string.
 * Nothing is read from storage and no state is kept between calls, so the two methods can be
 * called in any order and any number of times. The lists link through MainCategoryId: each
 * subcategory carries the MainCategoryId of its parent. CategoryId is a second numbering used by
 * both lists, and no value repeats across them. Callers that need the tree must join the two
 * results on MainCategoryId themselves.
 */
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.Category;
using Zalravel.MemoCard.Contracts.Services;

namespace Zalravel.MemoCard.Core.Service
{
  /// <summary>
  /// Declares no fields, so every call builds its result from literals alone. Any two instances
  /// therefore return equal data, and a caller holding the class through ICategoryService sees the
  /// same catalogue whichever instance it was given.
  /// </summary>
  public class CategoryService : ICategoryService
  {
    /// <summary>
    /// Returns the eight main categories with MainCategoryId 1 to 8 in that order. CategoryId is a
    /// separate number that never equals its own MainCategoryId; for example, "Fun" has
    /// MainCategoryId 1 but CategoryId 2. Each main category's CategoryId is one below the
    /// CategoryId of its first subcategory in InitSubCategory. For example, "Sprachen" has 44 and
    /// its "Andere" entry has 45, and "NoCat" has 234 against 235.
    /// </summary>
    public List<MainCategory> InitMainCategory()
    {
      // A new list and new MainCategory objects are created on each call. A caller may sort,
      // filter or edit the result without changing what the next call returns.
      return new List<MainCategory>()
        {
          new MainCategory {MainCategoryId = 1, CategoryId = 2, Name = "Fun", ResourceId = "CategoryFun"},
          new MainCategory {MainCategoryId = 2, CategoryId = 5, Name = "Geisteswissenschaften", ResourceId = "CategoryHumanitie"},
          new MainCategory {MainCategoryId = 3, CategoryId = 12, Name = "Gesellschaft", ResourceId = "CategorySociety"},
          new MainCategory {MainCategoryId = 4, CategoryId = 28, Name = "Naturwissenschaften", ResourceId = "CategorySciences"},
          new MainCategory {MainCategoryId = 5, CategoryId = 44, Name = "Sprachen", ResourceId = "CategoryLanguage"},
          new MainCategory {MainCategoryId = 6, CategoryId = 73, Name = "Wirtschaft & Geld", ResourceId = "CategoryEconomy"},
          new MainCategory {MainCategoryId = 7, CategoryId = 80, Name = "Wortschatz", ResourceId = "CategoryVocabulary"},
          new MainCategory {MainCategoryId = 8, CategoryId = 234, Name = "NoCat", ResourceId = "CategoryNoCat"}
        };
    }

    /// <summary>
    /// Returns 141 subcategories, each tied to a main category only by MainCategoryId. That value
    /// must match a MainCategoryId from InitMainCategory, and every value used here lies between 1
    /// and 8. The list is ordered by strictly ascending CategoryId, not grouped by parent. Entries
    /// for MainCategoryId 5 appear in two separate runs, and three entries for MainCategoryId 7
    /// come after the second run. Consumers must therefore filter or group by MainCategoryId rather
    /// than take a contiguous slice by position.
    /// </summary>
    public List<SubCategory> InitSubCategory()
    {
      // Filled with one Add per entry. List<T> keeps insertion order, so the order of these calls
      // is exactly the order callers see. Reordering them would break the ascending CategoryId
      // sequence that the returned list currently has.
      var subCategory = new List<SubCategory>();
      // Each main category's group includes an "Andere" entry whose ResourceId is
      // "CategoryOthers". That ResourceId recurs under all eight main categories, including the
      // final NoCat entry. A lookup by ResourceId would therefore return eight matches, while
      // CategoryId picks out exactly one subcategory.
      subCategory.Add(new SubCategory() { MainCategoryId = 1, CategoryId = 3, Name = "Andere", ResourceId = "CategoryOthers" });
      // "Quizzie" shows the two numbering schemes side by side. Its MainCategoryId 1 points at
      // "Fun", which has its own CategoryId 2. The subcategory's own CategoryId is 4, and no main
      // category uses that value.
      subCategory.Add(new SubCategory() { MainCategoryId = 1, CategoryId = 4, Name = "Quizzie", ResourceId = "CategoryQuizzie" });
      // The join must compare MainCategoryId with MainCategoryId. Matching a subcategory's
      // MainCategoryId of 2 against a main category's CategoryId would put this "Andere" entry
      // under "Fun", whose CategoryId happens to be 2, instead of under "Geisteswissenschaften".
      subCategory.Add(new SubCategory() { MainCategoryId = 2, CategoryId = 6, Name = "Andere" , ResourceId = "CategoryOthers"});
      subCategory.Add(new SubCategory() { MainCategoryId = 2, CategoryId = 7, Name = "Kriminologie", ResourceId = "CategoryCriminology" });
      subCategory.Add(new SubCategory() { MainCategoryId = 2, CategoryId = 8, Name = "Pädagogik", ResourceId = "CategoryPedagogy" });
      subCategory.Add(new SubCategory() { MainCategoryId = 2, CategoryId = 9, Name = "Philosophie", ResourceId = "CategoryPhilosophy" });
      subCategory.Add(new SubCategory() { MainCategoryId = 2, CategoryId = 10, Name = "Psychologie", ResourceId = "CategoryPsychology" });
      subCategory.Add(new SubCategory() { MainCategoryId = 2, CategoryId = 11, Name = "Theologie", ResourceId = "CategoryTheology" });
      // MainCategoryId 3 has fifteen entries with consecutive CategoryIds 13 to 27. They fill the
      // whole span between the parent's CategoryId 12 and the next main category's 28.
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 13, Name = "Andere" , ResourceId = "CategoryOthers"});
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 14, Name = "Allgemeinbildung", ResourceId = "CategoryGeneralEducation" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 15, Name = "Berufskunde", ResourceId = "CategoryProfession" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 16, Name = "Ernährung", ResourceId = "CategoryNutrition" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 17, Name = "Geschichte", ResourceId = "CategoryHistory" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 18, Name = "Handwerk", ResourceId = "CategoryHandCraft" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 19, Name = "Literatur", ResourceId = "CategoryLiterature" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 20, Name = "Medizin/Pharmazie", ResourceId = "CategoryMedicine" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 21, Name = "Pflege", ResourceId = "CategoryCare" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 22, Name = "Politik", ResourceId = "CategoryPolitics" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 23, Name = "Recht", ResourceId = "CategoryLaw" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 24, Name = "Religion/Ethik", ResourceId = "CategoryReligion" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 25, Name = "Soziales", ResourceId = "CategorySocial" });
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 26, Name = "Sport" , ResourceId = "CategorySport"});
      subCategory.Add(new SubCategory() { MainCategoryId = 3, CategoryId = 27, Name = "Verkehrskunde", ResourceId = "CategoryTraffic" });
      // MainCategoryId 4 follows the same pattern. It has fifteen entries, CategoryId 29 to 43,
      // sitting between its parent's 28 and the next main category's 44.
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 29, Name = "Andere", ResourceId = "CategoryOthers" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 30, Name = "Biologie", ResourceId = "CategoryBiology" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 31, Name = "Chemie", ResourceId = "CategoryChemistry" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 32, Name = "Elektronik", ResourceId = "CategoryElectronic" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 33, Name = "Elektrotechnik", ResourceId = "CategoryElectroEngineering" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 34, Name = "Geographie", ResourceId = "CategoryGeography" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 35, Name = "Geowissenschaften", ResourceId = "CategoryEarthScience" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 36, Name = "Informatik", ResourceId = "CategoryComputerScience" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 37, Name = "Mathematik", ResourceId = "CategoryMathematics" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 38, Name = "Mechatronik", ResourceId = "CateogryMechatronics" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 39, Name = "Medizin", ResourceId = "CategoryMedicalScience" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 40, Name = "Naturkunde", ResourceId = "CategoryNaturalHistory" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 41, Name = "Physik", ResourceId = "CategoryPhysics" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 42, Name = "Statik", ResourceId = "CategoryStatics" });
      subCategory.Add(new SubCategory() { MainCategoryId = 4, CategoryId = 43, Name = "Technik" , ResourceId = "CategoryTechnology"});
      // The first run for MainCategoryId 5 has 24 entries: CategoryId 45, then 48 to 72 with 61
      // and 62 absent. Because of these gaps, a CategoryId cannot be derived from a list index or
      // from the parent's CategoryId plus a count.
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 45, Name = "Andere", ResourceId = "CategoryOthers" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 48, Name = "Arabisch", ResourceId = "CategoryArab" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 49, Name = "Bosnisch", ResourceId = "CategoryBosnian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 50, Name = "Chinesisch", ResourceId = "CategoryChinese" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 51, Name = "Dänisch", ResourceId = "CategoryDanish" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 52, Name = "Deutsch", ResourceId = "CategoryGerman" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 53, Name = "Englisch", ResourceId = "CategoryEnglish" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 54, Name = "Finnisch", ResourceId = "CategoryFinnish" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 55, Name = "Französisch", ResourceId = "CategoryFrench" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 56, Name = "Griechisch", ResourceId = "CategoryGreek" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 57, Name = "Hindi", ResourceId = "CategoryHindi" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 58, Name = "Irisch" , ResourceId = "CategoryIrish"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 59, Name = "Italienisch", ResourceId = "CategoryItalian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 60, Name = "Japanisch" , ResourceId = "CategoryJapanese"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 63, Name = "Norwegisch", ResourceId = "CategoryNorwegian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 64, Name = "Persisch" , ResourceId = "CategoryPersian"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 65, Name = "Polnisch", ResourceId = "CategoryPolish" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 66, Name = "Portugiesisch", ResourceId = "CategoryPortuguese" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 67, Name = "Russisch", ResourceId = "CategoryRussian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 68, Name = "Schwedisch", ResourceId = "CategorySwedish" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 69, Name = "Serbisch", ResourceId = "CategorySerbian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 70, Name = "Spanisch", ResourceId = "CategorySpanish" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 71, Name = "Tschechisch" , ResourceId = "CategoryCzech"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 72, Name = "Türkisch" , ResourceId = "CategoryTurkish"});
      // MainCategoryId 6 holds six entries, CategoryId 74 to 79, directly after its parent's
      // CategoryId 73 and before the next main category's 80.
      subCategory.Add(new SubCategory() { MainCategoryId = 6, CategoryId = 74, Name = "Andere", ResourceId = "CategoryOthers" });
      subCategory.Add(new SubCategory() { MainCategoryId = 6, CategoryId = 75, Name = "BWL", ResourceId = "CategoryBWL" });
      subCategory.Add(new SubCategory() { MainCategoryId = 6, CategoryId = 76, Name = "Finanzen", ResourceId = "CategoryFinance" });
      subCategory.Add(new SubCategory() { MainCategoryId = 6, CategoryId = 77, Name = "Landwirtschaft" , ResourceId = "CategoryAgriculture"});
      subCategory.Add(new SubCategory() { MainCategoryId = 6, CategoryId = 78, Name = "Marketing", ResourceId = "CategoryMarketing" });
      subCategory.Add(new SubCategory() { MainCategoryId = 6, CategoryId = 79, Name = "VWL", ResourceId = "CategoryVWL" });
      // MainCategoryId 7 starts at CategoryId 81, just after its parent's 80. These ten entries
      // run to 90, and three more entries with the same MainCategoryId appear near the end of the
      // list.
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 81, Name = "Andere", ResourceId = "CategoryOthers" });
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 82, Name = "Adjektive", ResourceId = "CategoryAdjective" });
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 83, Name = "Adverb", ResourceId = "CategoryAdverb" });
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 84, Name = "Antonym", ResourceId = "CategoryAntonym" });
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 85, Name = "Nomen" , ResourceId = "CategoryNoun"});
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 86, Name = "Partizip Perfekt", ResourceId = "CategoryParticiple" });
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 87, Name = "Präposition" , ResourceId = "CategoryPreposition"});
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 88, Name = "Pronomen", ResourceId = "CategoryPronoun" });
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 89, Name = "Synonym" , ResourceId = "CategorySynonym"});
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 90, Name = "Verb" , ResourceId = "CategoryVerb"});
      // Second run for MainCategoryId 5: 59 entries from CategoryId 91 to 210, with many gaps. It
      // is listed after the MainCategoryId 7 block so that CategoryId keeps ascending. Together
      // with the first run, this gives 83 subcategories under "Sprachen", the largest group.
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 91, Name = "Ungarisch" , ResourceId = "CategoryHungarian"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 93, Name = "Afrikaans", ResourceId = "CategoryAfrikaans" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 94, Name = "Albanisch", ResourceId = "CategoryAlbanian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 97, Name = "Armenisch", ResourceId = "CategoryArmenian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 98, Name = "Aserbaidschanisch", ResourceId = "CategoryAzerbaijanian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 102, Name = "Baskisch" , ResourceId = "CategoryBasque" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 104, Name = "Bengalisch", ResourceId = "CategoryBengali" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 107, Name = "Bretonisch", ResourceId = "CategoryBreton" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 108, Name = "Bulgarisch", ResourceId = "CategoryBulgarian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 109, Name = "Burmesisch" , ResourceId = "CategoryBurmese"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 113, Name = "Esperanto", ResourceId = "CategoryEsperanto" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 114, Name = "Estnisch", ResourceId = "CategoryEstonian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 115, Name = "Färöisch", ResourceId = "CategoryFaroese" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 116, Name = "Fiji", ResourceId = "CategoryFiji" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 118, Name = "Friesisch", ResourceId = "CategoryFrisian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 119, Name = "Galizisch", ResourceId = "CategoryGalician" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 120, Name = "Georgisch", ResourceId = "CategoryGeorgian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 125, Name = "Hebräisch", ResourceId = "CategoryHebrew" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 128, Name = "Holländisch", ResourceId = "CategoryDutch" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 129, Name = "Indonesisch" , ResourceId = "CategoryIndonesian"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 135, Name = "Isländisch", ResourceId = "CategoryIcelandic" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 142, Name = "Kambodschanisch", ResourceId = "CategoryCambodian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 144, Name = "Kasachisch", ResourceId = "CategoryKazakh" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 146, Name = "Katalanisch", ResourceId = "CategoryCatalan" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 148, Name = "Kirgisisch", ResourceId = "CategoryKirghiz" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 150, Name = "Koreanisch", ResourceId = "CategoryKorean" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 151, Name = "Korsisch", ResourceId = "CategoryCorsican" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 152, Name = "Kroatisch", ResourceId = "CategoryCroatian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 153, Name = "Kurdisch", ResourceId = "CategoryKurdish" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 154, Name = "Laotisch", ResourceId = "CategoryLaotian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 155, Name = "Lateinisch", ResourceId = "CategoryLatin" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 156, Name = "Lettisch", ResourceId = "CategoryLetvian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 158, Name = "Litauisch", ResourceId = "CategoryLithuanian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 161, Name = "Malaysisch", ResourceId = "CategoryMalaysian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 162, Name = "Maltesisch", ResourceId = "CategoryMaltese" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 163, Name = "Maorisch", ResourceId = "CategoryMaori" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 165, Name = "Mazedonisch", ResourceId = "CategoryMacedonian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 166, Name = "Moldavisch", ResourceId = "CategoryMoldovan" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 167, Name = "Mongolisch", ResourceId = "CategoryMongolian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 169, Name = "Nepalesisch", ResourceId = "CategoryNepalese" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 176, Name = "Rätoromanisch" , ResourceId = "CategoryRhaetoRomanic"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 177, Name = "Rumänisch", ResourceId = "CategoryRomanian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 180, Name = "Sanskrit", ResourceId = "CategorySanskrit" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 185, Name = "Singhalesisch" , ResourceId = "CategorySinhalese"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 186, Name = "Slowakisch", ResourceId = "CategorySlovak" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 187, Name = "Slowenisch", ResourceId = "CategorySlovene" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 188, Name = "Somalisch", ResourceId = "CategorySomali" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 189, Name = "Suaheli", ResourceId = "CategorySwahili" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 190, Name = "Sudanesisch", ResourceId = "CategorySudanese" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 191, Name = "Swasiländisch", ResourceId = "CategorySwazi" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 194, Name = "Tamilisch", ResourceId = "CategoryTamil" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 197, Name = "Thai", ResourceId = "CategoryThai" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 198, Name = "Tibetanisch" , ResourceId = "CategoryTibetan"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 200, Name = "Tongaisch", ResourceId = "CategoryTongan" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 202, Name = "Turkmenisch", ResourceId = "CategoryTurkmenian" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 205, Name = "Ukrainisch" , ResourceId = "CategoryUkrainian"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 207, Name = "Usbekisch", ResourceId = "CategoryUzbek" });
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 208, Name = "Vietnamesisch" , ResourceId = "CategoryVietnamese"});
      subCategory.Add(new SubCategory() { MainCategoryId = 5, CategoryId = 210, Name = "Walisisch", ResourceId = "CategoryWelsh" });
      // This entry and the next two carry MainCategoryId 7 with CategoryIds 216, 219 and 233.
      // Grouping by MainCategoryId places them with the entries that start at 81, even though they
      // sit far away from that block in this list.
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 216, Name = "Steuern" , ResourceId = "CategoryTax"});
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 219, Name = "Grundwissen", ResourceId = "CategoryBasics" });
      subCategory.Add(new SubCategory() { MainCategoryId = 7, CategoryId = 233, Name = "Staat", ResourceId = "CategoryStaat" });
      // The only subcategory of MainCategoryId 8, with CategoryId 235 right after its parent's
      // 234. It reuses ResourceId "CategoryOthers" even though its Name differs from the "Andere"
      // entries.
      subCategory.Add(new SubCategory() { MainCategoryId = 8, CategoryId = 235, Name = "NoCatOther" , ResourceId = "CategoryOthers"});

      // The list is returned as built, with no sorting, grouping or deduplication applied here.
      // Callers get the ascending CategoryId order only because the Add calls above are written in
      // that order.
      return subCategory;
    }
  }
}

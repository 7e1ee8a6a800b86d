/*
 * Keeps one shared localization state. It limits the UI culture to a supported language, saves
 * that choice in Preferences under "Language" and tells bindings to refresh. TranslateExtensions
 * is the XAML side: it binds to this object's string indexer, so the PropertyChanged raised after
 * SetCulture makes every translated text read its value again.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Helpers.Resource
{
    public class LocalizationResourceManager : INotifyPropertyChanged
    {

        /// <summary>
        /// Runs once, when Instance is first used. The saved "Language" preference wins; without
        /// one, the two-letter name of CurrentCulture is the default, and that value goes back
        /// through SetCulture.
        /// </summary>
        private LocalizationResourceManager()
        {
            SetCulture(new CultureInfo(Preferences.Get("Language", CurrentCulture.TwoLetterISOLanguageName)));
        }

        public static LocalizationResourceManager Instance { get; } = new LocalizationResourceManager();

        /// <summary>
        /// This indexer is what the "[key]" binding path from TranslateExtensions reads; it uses
        /// the resources' current culture.
        /// </summary>
        public string this[string text]
        {
            get
            {
                return Localization.Resources.ResourceManager.GetString(text, Localization.Resources.Culture);
            }
        }

        /// <summary>
        /// The thread UI culture and the resource culture are both set before Invalidate, so the
        /// bindings that refresh on that event already see the new culture.
        /// </summary>
        public void SetCulture(CultureInfo language)
        {
            var checkCulture = CheckIfCultureInfoSupported(language);

            Thread.CurrentThread.CurrentUICulture = checkCulture;
            Localization.Resources.Culture = checkCulture;
            Preferences.Set("Language", checkCulture.TwoLetterISOLanguageName);
            Invalidate();
        }

        /// <summary>
        /// Any other language falls back to British English. For example, "es" turns into en-GB,
        /// and the saved preference then becomes "en".
        /// </summary>
        private CultureInfo CheckIfCultureInfoSupported(CultureInfo cultureInfo)
        {
            switch (cultureInfo.TwoLetterISOLanguageName)
            {
                case ("en"):
                case ("it"):
                case ("de"):
                case ("fr"):
                    return cultureInfo;

            }
            return new CultureInfo("en-GB", false);
        }

        /// <summary>
        /// Builds a new ResourceManager on every call from resourceId as its base name, inside the
        /// assembly that holds TranslateExtensions, rather than using the shared
        /// Localization.Resources.
        /// </summary>
        public string GetValue(string text, string resourceId)
        {
            ResourceManager resmgr = new ResourceManager(resourceId, typeof(TranslateExtensions).GetTypeInfo().Assembly);
            // Uses the culture chosen in SetCulture.
            return resmgr.GetString(text, CurrentCulture);

        }

        public CultureInfo CurrentCulture => Localization.Resources.Culture ?? Thread.CurrentThread.CurrentUICulture;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null property name means every property has changed, the indexer included, so all
        /// indexer bindings read again.
        /// </summary>
        public void Invalidate()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }
    }

    [ContentProperty("Text")]
    public class TranslateExtensions : IMarkupExtension<BindingBase>
    {
        public string Text { get; set; }

        public string StringFormat { get; set; }

        /// <summary>
        /// Can be used from code without a binding. A null key gives "no value", and a missing or
        /// blank translation gives "keyEmpty_" followed by the key, so a gap in the resources shows
        /// up as text.
        /// </summary>
        public static string GetTranslation(string resourceKey)
        {
            if (resourceKey == null) { return "no value"; }
            var translatedText = Localization.Resources.ResourceManager.GetString(resourceKey, Localization.Resources.Culture);


            if (string.IsNullOrWhiteSpace(translatedText))
            {
                return "keyEmpty_" + resourceKey;
            }

            return translatedText;

        }
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) =>
            ProvideValue(serviceProvider);

        /// <summary>
        /// Returns a OneWay binding to Instance with path "[Text]", so the text keeps following
        /// later SetCulture calls.
        /// </summary>
        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            var binding = new Binding
            {
                Mode = BindingMode.OneWay,
                Path = $"[{Text}]",
                Source = LocalizationResourceManager.Instance,
                StringFormat = StringFormat,
                
            };

            return binding;
        }
    }
}

/*
 * Holds the service base endpoint and builds one URL for each operation by adding a fixed path
 * segment to it. It also holds the app id and the local database file name. Setting BaseEndpoint
 * rebuilds every derived URL at once, so the shared Instance is filled in when it is first used.
 * The base still holds a {0} placeholder, which callers fill in later with a language code.
 */
using System;

namespace Zalravel.MemoCard.Core.Configuration
{
	public class HttpClientSettings
	{
		public const string ServiceUrl = "https://service.example/api/{0}/";

		public HttpClientSettings()
		{
			// Sets the property rather than the field so UpdateEndpoint runs and no URL property
			// is left null after construction.
			BaseEndpoint = ServiceUrl;
		}

		public static HttpClientSettings Instance { get; } = new HttpClientSettings();

		public static Guid AppId = Guid.Parse("00000000-0000-0000-0000-000000000000");
		public const string McDataBaseName = "memocardV2.db3";
		private string _baseEndpoint;
		
		public string BaseEndpoint
		{
			get => _baseEndpoint;

			set
			{
				// Each assignment overwrites every derived URL, so a URL property that was set by
				// hand is lost the next time the base changes.
				_baseEndpoint = value;
				UpdateEndpoint(_baseEndpoint);
			}
		}

		public string PasswordResetUrl { get; set; }

		public string CreateNewUserUrl { get; set; }

		public string LogMessageUrl { get; set; }

		public string AuthUrl { get; set; }

		public string SyncUrl { get; set; }

		public string SyncTestCardSet { get; set; }

		public string PublicCardSetUrl { get; set; }
		public string SaveQuestionResultUrl { get; set; }
		public string UpdateCardLevelUrl { get; set; }

		public string UpdateCardSetLevelUrl { get; set; }

		public string ResendActivationMailUrl { get; set; }
		public string DeleteUsersCardUrl { get; set; }

		public string CardSetUrl { get; set; }
		public string CardUrl { get; set; }
		public string AddNewCardUrl { get; set; }
		public string UpdateCardUrl { get; set; }
		public string CopyCardSetUrl { get; set; }

		/// <summary>
		/// Plain concatenation, so the base must end with a slash as ServiceUrl does. For example,
		/// the base plus "Card" gives CardUrl with the {0} still unfilled until CreateUri formats
		/// it.
		/// </summary>
		private void UpdateEndpoint(string baseEndpoint)
		{
			PasswordResetUrl = baseEndpoint + "PwRecovery";
			LogMessageUrl = baseEndpoint + "Log";
			CreateNewUserUrl = baseEndpoint + "CreateNewUser";
			AuthUrl = baseEndpoint + "AuthUserApp";
			SyncUrl = baseEndpoint + "SynchAccount";
			SyncTestCardSet = baseEndpoint + "SyncTestCardSet";
			PublicCardSetUrl = baseEndpoint + "PublicCardSet";
			CardSetUrl = baseEndpoint + "CardSet";
			CardUrl = baseEndpoint + "Card";
			SaveQuestionResultUrl = baseEndpoint + "SaveQuestionResult";
			UpdateCardLevelUrl = baseEndpoint + "UpdateCardLevel";
			UpdateCardSetLevelUrl = baseEndpoint + "UpdateCardSetLevel";
			ResendActivationMailUrl = baseEndpoint + "ResendActivationMail";
			// Resolves to the same address as CardUrl, and AddNewCardUrl and UpdateCardUrl share
			// one address too, so only the HTTP method or an extra path tells those calls apart.
			DeleteUsersCardUrl = baseEndpoint + "Card";
			AddNewCardUrl = baseEndpoint + "CardAppMutation";
			UpdateCardUrl = baseEndpoint + "CardAppMutation";
			CopyCardSetUrl = baseEndpoint + "CopyCardSet";
		}
	}
}

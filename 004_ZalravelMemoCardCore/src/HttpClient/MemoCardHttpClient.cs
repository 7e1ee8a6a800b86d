/*
 * Calls the card service's REST API. Each public method opens a client, adds per-call headers
 * where needed, serializes its input to JSON, sends it to a URL from the shared
 * HttpClientSettings.Instance and deserializes the JSON reply. Every URL passes through CreateUri,
 * which fills the language placeholder from the current UI culture, so the same call reaches a
 * different language path depending on that culture. Most methods let a non-success status throw
 * and replace a null deserialized payload with a failure or empty one. The two level updates
 * instead catch all exceptions and return them inside the payload.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Zalravel.MemoCard.Core.Configuration;
using Zalravel.MemoCard.Core.Extensions;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Models;
using System.Net.Http.Headers;
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.CardSets;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Models.CardModel.Input;
using System.Globalization;

namespace Zalravel.MemoCard.Core.HttpClient
{
	/// <summary>
	/// Each call builds a fresh HttpClient, disposed when the call ends, and puts per-request values
	/// into its default headers, so headers from one call never carry over to another.
	/// </summary>
	public class MemoCardHttpClient : IMemoCardHttpClient
	{
		/// <summary>
		/// A DELETE request with no body, so the user, card set, device and language all travel as
		/// request headers.
		/// </summary>
		public async Task<DeleteCardSetPayload> DeleteCardSetAsync(DeleteCardSetInput input)
		{
			using var httpClient = CreateHttpClient();

			httpClient.DefaultRequestHeaders.Add("UserId", input.UserId.ToString());
			httpClient.DefaultRequestHeaders.Add("CardSetId", input.CardSetId.ToString());
			httpClient.DefaultRequestHeaders.Add("Device", input.DeviceInformation);
			httpClient.DefaultRequestHeaders.Add("SysLang", input.SysLang);
			var httpResponse = await httpClient.DeleteAsync(CreateUri(HttpClientSettings.Instance.CardSetUrl));
			// Throws HttpRequestException for any non-2xx status, which this method passes on to
			// the caller.
			httpResponse.EnsureSuccessStatusCode();
			// The service replies with a bare JSON boolean that becomes IsSuccess.
			var isSuccess = JsonConvert.DeserializeObject<bool>(await httpResponse.Content.ReadAsStringAsync());

			return new DeleteCardSetPayload { IsSuccess = isSuccess };
		}

		public async Task<DeleteCardPayload> DeleteCardAsync(DeleteCardInput input)
		{
			using var httpClient = CreateHttpClient();

			httpClient.DefaultRequestHeaders.Add("UserId", input.UserId.ToString());
			httpClient.DefaultRequestHeaders.Add("CardId", input.CardId.ToString());
			httpClient.DefaultRequestHeaders.Add("Device", input.DeviceInformation);
			httpClient.DefaultRequestHeaders.Add("SysLang", input.SysLang);
			// Sends DELETE to CardUrl, the same address that add and update extend with a path
			// suffix.
			var httpResponse = await httpClient.DeleteAsync(CreateUri(HttpClientSettings.Instance.CardUrl));
			httpResponse.EnsureSuccessStatusCode();
			var isSuccess = JsonConvert.DeserializeObject<bool>(await httpResponse.Content.ReadAsStringAsync());

			return new DeleteCardPayload { IsSuccess = isSuccess };
		}

		public async Task<UpsertCardPayload> AddNewCardAsync(AddCardInput input)
		{
			using var httpClient = CreateHttpClient();

			httpClient.DefaultRequestHeaders.Add("UserId", input.UserId.ToString());
			httpClient.DefaultRequestHeaders.Add("Device", input.DeviceInformation);

			// Only the EditCard is sent as the body; the user id and device go in headers, and
			// unlike the card set calls no SysLang header is added.
			var content = FormatJsonContent(input.EditCard);
			// Replaces the content type that StringContent set, so the request declares
			// application/json without a charset parameter.
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			// The suffix is appended before CreateUri runs, so the {0} placeholder in the base is
			// still filled in.
			var httpResponse = await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.CardUrl+ "/NewCard"), content);
			httpResponse.EnsureSuccessStatusCode();
			var addCardPayload = JsonConvert.DeserializeObject<UpsertCardPayload>(await httpResponse.Content.ReadAsStringAsync());

			// Deserialization gives null when the body is the JSON literal null; callers then get
			// an empty card with IsSuccess false instead of null.
			if (addCardPayload == null)
				addCardPayload = new UpsertCardPayload { Card = new EditCard(), IsSuccess = false };

			return addCardPayload;
		}
		
		public async Task<UpsertCardPayload> UpdateCardAsync(AddCardInput input)
		{
			using var httpClient = CreateHttpClient();

			httpClient.DefaultRequestHeaders.Add("UserId", input.UserId.ToString());
			httpClient.DefaultRequestHeaders.Add("Device", input.DeviceInformation);

			var content = FormatJsonContent(input.EditCard);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			// PUT to a separate path suffix distinguishes an update from the POST used by
			// AddNewCardAsync.
			var httpResponse = await httpClient.PutAsync(CreateUri(HttpClientSettings.Instance.CardUrl + "/UpdateCard"), content);
			httpResponse.EnsureSuccessStatusCode();
			var updateCardPayload = JsonConvert.DeserializeObject<UpsertCardPayload>(await httpResponse.Content.ReadAsStringAsync());

			if (updateCardPayload == null)
				updateCardPayload = new UpsertCardPayload { Card = new EditCard(), IsSuccess = false };

			return updateCardPayload;
		}

		public async Task<ModifyCardSetPayload> AddNewCardSetAsync(ModifyCardSetInput input)
		{
			using var httpClient = CreateHttpClient();

			httpClient.DefaultRequestHeaders.Add("UserId", input.UserId.ToString());
			httpClient.DefaultRequestHeaders.Add("Device", input.DeviceInformation);
			httpClient.DefaultRequestHeaders.Add("SysLang", input.SysLang);

			var content = FormatJsonContent(input.EditCardSet);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			// Adding and updating a card set share CardSetUrl; only POST versus PUT tells them
			// apart.
			var httpResponse = await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.CardSetUrl ), content);
			httpResponse.EnsureSuccessStatusCode();
			var addCardSetPayload = JsonConvert.DeserializeObject<ModifyCardSetPayload>(await httpResponse.Content.ReadAsStringAsync());

			// The fallback sets only IsSuccess, so its other members keep their defaults.
			if (addCardSetPayload == null)
				addCardSetPayload = new ModifyCardSetPayload { IsSuccess = false };

			return addCardSetPayload;
		}

		public async Task<ModifyCardSetPayload> UpdateCardSetAsync(ModifyCardSetInput input)
		{
			using var httpClient = CreateHttpClient();

			httpClient.DefaultRequestHeaders.Add("UserId", input.UserId.ToString());
			httpClient.DefaultRequestHeaders.Add("Device", input.DeviceInformation);
			httpClient.DefaultRequestHeaders.Add("SysLang", input.SysLang);
			var content = FormatJsonContent(input.EditCardSet);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			var httpResponse = await httpClient.PutAsync(CreateUri(HttpClientSettings.Instance.CardSetUrl ), content);
			httpResponse.EnsureSuccessStatusCode();
			var updateCardSetPayload = JsonConvert.DeserializeObject<ModifyCardSetPayload>(await httpResponse.Content.ReadAsStringAsync());

			if (updateCardSetPayload == null)
				updateCardSetPayload = new ModifyCardSetPayload { IsSuccess = false };

			return updateCardSetPayload;
		}

		public async Task<SyncAccountPayload> GetSynchronisedAccountAsync(SyncAccountInput input)
		{
			using var httpClient = CreateHttpClient();

			// The whole input object is the body, and no headers beyond Accept are added.
			var content = FormatJsonContent(input);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			var httpResponse = await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.SyncUrl), content);
			httpResponse.EnsureSuccessStatusCode();
			var result = JsonConvert.DeserializeObject<SyncAccountPayload>(await httpResponse.Content.ReadAsStringAsync());

			if (result == null)
				result = new SyncAccountPayload { IsSuccess = false };

			return result;
		}

		public async Task<AuthUserPayload> AuthenticateUserAsync(AuthUserInput input)
		{
			using var httpClient = CreateHttpClient();

			var content = FormatJsonContent(input);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			var httpResponse = await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.AuthUrl), content);
			httpResponse.EnsureSuccessStatusCode();
			var result = JsonConvert.DeserializeObject<AuthUserPayload>(await httpResponse.Content.ReadAsStringAsync());

			// A null reply is treated as not authenticated rather than as an error.
			if (result == null)
				result = new AuthUserPayload { IsAuthenticated = false };

			return result;
		}

		public async Task<ResendActivationMailPayload> ResendActivationMailAsync(ResendActivationMailInput input)
		{
			using var httpClient = CreateHttpClient();

			var content = FormatJsonContent(input);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			var httpResponse = await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.ResendActivationMailUrl), content);
			httpResponse.EnsureSuccessStatusCode();
			var result = JsonConvert.DeserializeObject<ResendActivationMailPayload>(await httpResponse.Content.ReadAsStringAsync());

			if (result == null)
				result = new ResendActivationMailPayload { ResendSuccess = false };

			return result;
		}

		public async Task<ResetPasswordPayload> ResetPasswordRequestAsync(ResetPasswordInput input)
		{
			using var httpClient = CreateHttpClient();

			var content = FormatJsonContent(input);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			var httpResponse = await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.PasswordResetUrl), content);
			httpResponse.EnsureSuccessStatusCode();
			var result = JsonConvert.DeserializeObject<ResetPasswordPayload>(await httpResponse.Content.ReadAsStringAsync());

			if (result == null)
				result = new ResetPasswordPayload { ResetSuccess = false };

			return result;
		}

		public async Task<CreateUserPayload> CreateUserAsync(CreateUserInput input)
		{
			using var httpClient = CreateHttpClient();

			var content = FormatJsonContent(input);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			var httpResponse = await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.CreateNewUserUrl), content);
			httpResponse.EnsureSuccessStatusCode();
			var result = JsonConvert.DeserializeObject<CreateUserPayload>(await httpResponse.Content.ReadAsStringAsync());

			if (result == null)
				result = new CreateUserPayload { Success = false };

			return result;
		}

		public async Task<QuestionResultPayload> SendQuestionResult(QuestionResultInput input)
		{
			using var httpClient = CreateHttpClient();

			var content = FormatJsonContent(input);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			var httpResponse = await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.SaveQuestionResultUrl), content);
			httpResponse.EnsureSuccessStatusCode();
			var result = JsonConvert.DeserializeObject<QuestionResultPayload>(await httpResponse.Content.ReadAsStringAsync());

			if (result == null)
				result = new QuestionResultPayload { SavedSuccessfully = false };

			return result;
		}

		public async Task<bool> CopyCardSet(Guid cardSetId, Guid userId)
		{
			using var httpClient = CreateHttpClient();
			// Wraps the two ids in a model because this call sends them as a JSON body rather than
			// as headers.
			var input = new CopyCardSetModel { CardSetId = cardSetId, UserId = userId };

			var content = FormatJsonContent(input);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			var httpResponse = await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.CopyCardSetUrl), content);
			httpResponse.EnsureSuccessStatusCode();
			// Returns the service's boolean directly, with no fallback for a null body.
			return JsonConvert.DeserializeObject<bool>(await httpResponse.Content.ReadAsStringAsync());
		}

		public async Task WriteLogMessageAsync(LogInput input)
		{
			using var httpClient = CreateHttpClient();

			var content = FormatJsonContent(input);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			// The response is not read or checked, so a non-success status does not throw from
			// this method.
			await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.LogMessageUrl), content);
		}

		public async Task<PublicCardSetPayload> GetPublicCardSetAsync(SearchFilterInput searchFilterInput)
		{

			using var httpClient = CreateHttpClient();
			var content = FormatJsonContent(searchFilterInput);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			var httpResponse =
				await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.PublicCardSetUrl), content);

			httpResponse.EnsureSuccessStatusCode();

			var response = JsonConvert.DeserializeObject<PublicCardSetPayload>(await httpResponse.Content.ReadAsStringAsync());

			// Falls back to an empty Result list, so callers can enumerate it without a null
			// check.
			if (response == null)
				response = new PublicCardSetPayload
				{
					Result = new List<CardSetInfoPublic>()
				};

			return response;
		}

		public async Task<PublicCardSetDetail> GetPublicCardSetDetailAsync(PubilcCardSetDetailInput input)
		{
			using var httpClient = CreateHttpClient();
			httpClient.DefaultRequestHeaders.Add("UserId", input.UserId.ToString());
			httpClient.DefaultRequestHeaders.Add("Device", input.DeviceInformation);
			httpClient.DefaultRequestHeaders.Add("SysLang", input.SysLang);
			// The card set id is appended after CreateUri, giving the public card set URL followed
			// by a slash and the id, fetched with GET and identity headers.
			var httpResponse = await httpClient.GetAsync($"{CreateUri(HttpClientSettings.Instance.PublicCardSetUrl)}/{input.CardSetId}");

			httpResponse.EnsureSuccessStatusCode();

			var response = JsonConvert.DeserializeObject<PublicCardSetDetail>(await httpResponse.Content.ReadAsStringAsync());
			
			// Callers get an empty detail object rather than null.
			return response ?? new PublicCardSetDetail();
		}

		public async Task<UpdateCardLevelPayload> UpdateCardLevel(UpdateCardLevelInput input)
		{
			// Unlike the other calls, every failure, including network errors, a non-success
			// status and bad JSON, is caught here and returned inside the payload.
			try
			{
				// Declared inside the try, so the client is disposed before the catch block builds
				// its payload.
				using var httpClient = CreateHttpClient();

				var content = FormatJsonContent(input);
				content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
				var httpResponse =
					await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.UpdateCardLevelUrl), content);

				httpResponse.EnsureSuccessStatusCode();

				var response = 
					JsonConvert.DeserializeObject<UpdateCardLevelPayload>(await httpResponse.Content.ReadAsStringAsync());

				// A null body yields a payload with default values rather than an explicit failure
				// flag.
				return response ?? new UpdateCardLevelPayload();
			}
			catch (Exception ex)
			{
				return new UpdateCardLevelPayload { SavedSuccessfully = false, Exception = ex };
			}
		}

		public async Task<UpdateCardSetLevelPayload> UpdateCardSetLevel(UpdateCardSetLevelInput input)
		{
			try
			{
				// Mirrors UpdateCardLevel: the client is scoped to the try and all exceptions end
				// up in the payload.
				using var httpClient = CreateHttpClient();

				var content = FormatJsonContent(input);
				content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
				var httpResponse =
					await httpClient.PostAsync(CreateUri(HttpClientSettings.Instance.UpdateCardSetLevelUrl), content);

				httpResponse.EnsureSuccessStatusCode();

				var response =
					JsonConvert.DeserializeObject<UpdateCardSetLevelPayload>(await httpResponse.Content.ReadAsStringAsync());

				return response ?? new UpdateCardSetLevelPayload();
			}
			catch (Exception ex)
			{
				return new UpdateCardSetLevelPayload { SavedSuccessfully = false, Exception = ex };
			}
		}

		/// <summary>
		/// Fills {0} with the lowercase two-letter language code of the current UI culture, so the
		/// section becomes "de" under de-DE and "iv" under the invariant culture. UriBuilder then
		/// parses the string, so a malformed endpoint throws here.
		/// </summary>
		private static string CreateUri(string endPoint)
		{
			var uri = string.Format(endPoint, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower());
			var builder = new UriBuilder(uri);
			return builder.ToString();
		}

		/// <summary>
		/// Serializes with Json.NET's default settings into a UTF-8 body.
		/// </summary>
		private HttpContent FormatJsonContent(object @object)
		{
			var serializedObject = JsonConvert.SerializeObject(@object);
			return new StringContent(serializedObject, Encoding.UTF8, "application/json");
		}

		/// <summary>
		/// Only the Accept header is preset; no base address is set, so every call passes an
		/// absolute URL, and the default timeout applies.
		/// </summary>
		private System.Net.Http.HttpClient CreateHttpClient()
		{
			return new System.Net.Http.HttpClient
			{
				DefaultRequestHeaders =
				{
					Accept =
					{
						new MediaTypeWithQualityHeaderValue("application/json")
					}
				}
			};
		}
	}
}

using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Core.Extensions
{
	internal static class UserExtension
	{
		internal static McUser ToMcUser(this McUserAppInfo info)
		{
			return new McUser
			{
				UserId = info.UserId,
				UserName = info.UserName,
				FirstName = info.FirstName,
				LastName = info.LastName,
				EmailAddress = info.EmailAddress,
				TenantId = info.TenantId,
				TenantName = info.TenantName,
				ThemeName = info.ThemeName,
				Gender = info.Gender,
				GenderTypeId = info.GenderTypeId,
				SysLang = info.SysLang,
				UserRole = (int)info.UserRole,
				CreateCardSet = info.CreateCardSet,
				CategorySelection = info.CategorySelection,
				HasOwnLearnGroup = info.HasOwnLearnGroup,
				IsPublisher = info.IsPublisher
			};
		}

		internal static McUser ToMcUser(this SyncMcUser user)
		{
			return new McUser
			{
				UserId = user.UserId,
				UserName = user.UserName,
				FirstName = user.FirstName,
				LastName = user.LastName,
				EmailAddress = user.EmailAddress,
				TenantId = user.TenantId,
				TenantName = user.TenantName,
				ThemeName = user.ThemeName,
				Gender = user.Gender,
				GenderTypeId = user.GenderTypeId,
				SysLang = user.SysLang,
				UserRole = (int)user.UserRole,
				CreateCardSet = user.CreateCardSet,
				CategorySelection = user.CategorySelection,
				HasOwnLearnGroup = user.HasOwnLearnGroup,
				IsPublisher = user.IsPublisher
			};
		}
	}
}

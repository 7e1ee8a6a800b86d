/*
 * Builds the local McUser row from either the app info or the sync user. Both copy the same five
 * fields and store the role enum as its int value.
 */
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
				TenantName = info.TenantName,
				ThemeName = info.ThemeName,
				UserRole = (int)info.UserRole,
				CreateCardSet = info.CreateCardSet
			};
		}

		internal static McUser ToMcUser(this SyncMcUser user)
		{
			return new McUser
			{
				UserId = user.UserId,
				TenantName = user.TenantName,
				ThemeName = user.ThemeName,
				UserRole = (int)user.UserRole,
				CreateCardSet = user.CreateCardSet
			};
		}
	}
}

using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.ViewModels.Overview;

namespace Zalravel.MemoCard.Extensions
{
    public static class CardSetInfoExtensions
    {
        public static CardSetItem ToCardSetItem(this CardSetInfo cardSetInfo, bool canEdit, int userRole,bool isContinuousLearningEnabled)
        {
            var item = new CardSetItem(cardSetInfo.CardSetId, cardSetInfo.CardSetName, 
                cardSetInfo.CardCount, cardSetInfo.Category,
                cardSetInfo.CardSetFolderId, cardSetInfo.IsInLearnGroup, cardSetInfo.IsPublic, isContinuousLearningEnabled);

            // The menu needs edit rights or the admin role, no learn group membership, and a name without
            // the publisher text. Contains is case-sensitive.
            item.ShowContextMenu = ((canEdit || userRole == (int)RoleType.Admin) && !cardSetInfo.IsInLearnGroup) & !cardSetInfo.CardSetName.Contains("Example Books Ltd");

            return item;
        }
    }
}

/*
 * Holds one card set as a bindable list row: its id, name, card count, category, folder, and flags
 * for learn-group membership, visibility and continuous learning. Only the four flags backed by
 * private fields raise a change notification through RaisePropertyChanged when set. Changing any
 * of the auto-properties sends no notification, so a bound view does not see those changes.
 */
using System;

namespace Zalravel.MemoCard.ViewModels.Overview
{
    public class CardSetItem : ExtendedBindableObject
    {
        private bool _isContinuousLearningEnabled;
        
        private bool _isPublic;
        
        private bool _showContextMenu;

        private bool _isContextMenuOpen;

        /// <summary>
        /// IsPublic and IsContinuousLearningEnabled are assigned through their properties, so both
        /// raise notifications during construction. The two context-menu flags are not set here and
        /// start as false.
        /// </summary>
        public CardSetItem(Guid cardSetId, string cardSetName, int cardCount, string category, Guid cardSetFolderId,
            bool isInLearnGroup, bool isPublic, bool isContinuousLearningEnabled)
        {
            CardSetId = cardSetId;
            CardSetName = cardSetName;
            CardCount = cardCount;
            Category = category;
            CardSetFolderId = cardSetFolderId;
            IsInLearnGroup = isInLearnGroup;
            IsPublic = isPublic;
            IsContinuousLearningEnabled = isContinuousLearningEnabled;
        }

        public bool IsContinuousLearningEnabled
        {
            get => _isContinuousLearningEnabled;
            set
            {
                _isContinuousLearningEnabled = value;
                RaisePropertyChanged(() => IsContinuousLearningEnabled);
            }
        }

        public bool IsPublic
        {
            get => _isPublic;
            set
            {
                _isPublic = value;
                RaisePropertyChanged(() => IsPublic);
            }
        }

        public bool ShowContextMenu
        {
            get => _showContextMenu;
            set
            {
                _showContextMenu = value;
                RaisePropertyChanged(() => ShowContextMenu);
            }
        }
        
        public bool IsContextMenuOpen
        {
            get => _isContextMenuOpen;
            set
            {
                _isContextMenuOpen = value;
                RaisePropertyChanged(() => IsContextMenuOpen);
            }
        }

        /// <summary>
        /// These plain auto-properties keep their constructor values unless a caller sets them, and
        /// setting them raises no notification.
        /// </summary>
        public Guid CardSetId { get; set; }

        public string CardSetName { get; set; }

        public string Category { get; set; }

        public int CardCount { get; set; }

        public bool IsInLearnGroup { get; set; }

        public Guid CardSetFolderId { get; set; }
    }
}

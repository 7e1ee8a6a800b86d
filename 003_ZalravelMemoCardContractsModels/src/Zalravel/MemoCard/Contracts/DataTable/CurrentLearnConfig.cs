using System;
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// The stored learn config of a card set, so learning can go on later; SerializedLearnStrategy
    /// is the XML of its LearnSettingInfo.
    /// </summary>
    [Table(nameof(CurrentLearnConfig))]
    public class CurrentLearnConfig
    {
        [PrimaryKey] public Guid CardSetId { get; set; }
        public string SerializedLearnStrategy { get; set; }
    }
}

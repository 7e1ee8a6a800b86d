using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// The learn settings; a single local row is expected. The modes hold the numbers of
    /// ShuffleModeType, ReverseModeType and WriteModeType.
    /// </summary>
    [Table(nameof(LearnSetting))]
    public class LearnSetting
    {
        [PrimaryKey, AutoIncrement] public int InternalId { get; set; }
        public int ShuffleMode { get; set; }
        public int ReverseMode { get; set; }
        public int WriteMode { get; set; }
        public bool IsVibrationActive { get; set; }
    }
}

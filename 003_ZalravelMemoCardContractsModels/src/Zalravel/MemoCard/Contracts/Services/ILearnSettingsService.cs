/*
 * Reads the learn settings and changes them one value at a time: shuffle, reverse and write mode,
 * and whether vibration is on.
 */
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums.Learn;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface ILearnSettingsService
    {
        Task<LearnSetting> GetLearnSettingsAsync();
        Task SetShuffleMode(ShuffleModeType shuffleModeType);
        Task SetReverseMode(ReverseModeType reverseModeType);
        Task SetWriteMode(WriteModeType writeModeType);
        Task SetVibrationActive(bool isVibrationActive);
    }
}

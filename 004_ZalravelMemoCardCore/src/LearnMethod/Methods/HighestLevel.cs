using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Core.LearnMethod.Methods
{
  /// <summary>
  /// Holds a level together with its card count.
  /// </summary>
  public class HighestLevel
  {
    public int CardCount { get; set; }
    public int Level { get; set; }
  }
}

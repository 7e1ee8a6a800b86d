using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Core.LearnMethod.Methods
{
  /// <summary>
  /// Holds a reached level together with its percentage.
  /// </summary>
  public class HighestLevel
  {
    public int Percent { get; set; }
    public int Level { get; set; }
  }
}

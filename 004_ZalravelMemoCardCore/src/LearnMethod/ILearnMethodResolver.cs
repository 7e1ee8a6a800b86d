using Zalravel.MemoCard.Contracts.Strategy;

namespace Zalravel.MemoCard.Core.LearnMethod
{
    /// <summary>
    /// Finds a registered learn method by its name.
    /// </summary>
    public interface ILearnMethodResolver
    {
        ILearnMethod Resolve(string name);
    }
}

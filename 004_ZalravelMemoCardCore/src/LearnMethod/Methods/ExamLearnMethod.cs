/*
 * Declares a learn method whose only behavior of its own is its name; the constructor passes all
 * four dependencies unchanged to BaseLearnMethod.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Strategy;
using Zalravel.MemoCard.Contracts.HttpClient;

namespace Zalravel.MemoCard.Core.LearnMethod.Methods
{
    public class ExamLearnMethod : BaseLearnMethod, ILearnMethod
    {
        /// <summary>
        /// A constant, so callers can compare a Name against it without creating an instance.
        /// </summary>
        public const string LearnStrategyName = "Exam";

        public ExamLearnMethod(IMcRepository repository, ILogService logService, string deviceInformation, IMemoCardHttpClient httpClient) : base(repository, logService, deviceInformation, httpClient)
        {
            Name = LearnStrategyName;
        }
        /// <inheritdoc />
        public string Name { get; }
    }
}

/*
 * Declares a learn method that forwards the repository, log service, device information and HTTP
 * client to BaseLearnMethod and adds only a fixed name of its own.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zalravel.MemoCard.Contracts.ContextStorage;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Strategy;
using Zalravel.MemoCard.Core.LearnMethod.Methods;

namespace Zalravel.MemoCard.Core.LearnMethod.Methods
{
    public class SimpleLearnMethod : BaseLearnMethod, ILearnMethod
    {
        public const string LearnStrategyName = "Simple";

        public SimpleLearnMethod(IMcRepository repository, ILogService logService, string deviceInformation, IMemoCardHttpClient httpClient) : base(repository, logService, deviceInformation, httpClient)
        {
            // Name has only a getter, so this assignment in the constructor is the one place its
            // value is set, and it never changes afterwards.
            Name = LearnStrategyName;
        }
        /// <inheritdoc />
        public string Name { get; }
    }
}

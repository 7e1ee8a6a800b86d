/*
 * Picks a learn method by name from the injected collection and throws a plain Exception when no
 * registered method carries that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalravel.MemoCard.Contracts.Strategy;

namespace Zalravel.MemoCard.Core.LearnMethod
{
    public class LearnMethodResolver : ILearnMethodResolver
    {
        private readonly IEnumerable<ILearnMethod> _learnMethods;

        public LearnMethodResolver(IEnumerable<ILearnMethod> learnMethods)
        {
            _learnMethods = learnMethods;
        }

        public ILearnMethod Resolve(string name)
        {
            // String == is ordinal and case-sensitive, and if two methods share a name, the first
            // one in enumeration order wins.
            var learnMethod = _learnMethods.FirstOrDefault(item => item.Name == name);

            if (learnMethod == null)
                throw new Exception("LearnStrategy not found " + name);

            return learnMethod;
        }
    }
}

/*
 * Lets view models raise property change notifications from a lambda such as () => Name instead of
 * a string. The member name is read from the lambda's expression tree and passed to
 * BindableObject.OnPropertyChanged.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels
{
    public class ExtendedBindableObject : BindableObject
    {
        /// <summary>
        /// used to simplify RaisePropertyChanged calls, no more strings!
        /// </summary>
        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var name = GetMemberInfo(property).Name;
            OnPropertyChanged(name);
        }

        MemberInfo GetMemberInfo(Expression expression)
        {
            MemberExpression memberExpression;
            LambdaExpression lambda = (LambdaExpression)expression;

            // The compiler wraps the member in a UnaryExpression when it inserts a conversion. Any
            // body that is not a member access, with or without that wrapper, makes the casts
            // throw.
            if (lambda.Body is UnaryExpression)
            {
                UnaryExpression unaryExpression = (UnaryExpression)lambda.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                memberExpression = (MemberExpression)lambda.Body;
            }

            return memberExpression.Member;
        }
    }
}

using System;
using System.Linq.Expressions;

namespace Support
{
    /// <summary>
    /// This class represents a collection of static support methods that are reused in 
    /// the code many times so I decided to put them in one place.
    /// </summary>
    internal static class SupportClasses
    {
        public static string GetPropertyName<T, TReturn>(Expression<Func<T, TReturn>> expression)
        {
            // The cast throws InvalidCastException unless the lambda body is a plain member access
            // such as x => x.Name.
            var member = (MemberExpression)expression.Body;
            return member.Member.Name;
        }

        public static string GetPropertyNameFromInstance<T>(T item)
            where T : class
        {
            // A type without public properties throws IndexOutOfRangeException here.
            return typeof(T).GetProperties()[0].Name;
        }
    }
}

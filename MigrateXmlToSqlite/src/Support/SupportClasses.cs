using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Support
{
	static class SupportClasses
	{
		/// <summary>
		/// Throws if the lambda body is not a direct member access, for example a method call or a
		/// conversion.
		/// </summary>
		public static string GetPropertyName<T, TReturn>(Expression<Func<T, TReturn>> expression)
		{
			var body = (MemberExpression)expression.Body;
			return body.Member.Name;
		}

		/// <summary>
		/// Caution: do not use if the property name is already known, because this function is incredibly slower than the above.
		/// WARNING: gets ANY FIRST property name!
		/// </summary>
		public static string GetPropertyNameFromInstance<T>(T item) where T : class
		{
			// Relies on the order of the reflected properties; throws if the type has no public
			// properties.
			return typeof(T).GetProperties()[0].Name;
		}
	}
}

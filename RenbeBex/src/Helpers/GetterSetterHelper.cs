using System;
using System.Linq.Expressions;

namespace RenbeBex.Helpers
{
    /// <summary>Reads and writes a property named at run time, through compiled delegates.</summary>
    public static class GetterSetterHelper
    {
        public static Func<T, TValue> GetPropGetter<T, TValue>(string propertyName)
        {
            var obj = Expression.Parameter(typeof(T), "obj");
            // The member is converted to TValue, so an int property can be read as object. A name
            // with no matching property or field throws ArgumentException here. Compiling is
            // costly, so callers should keep the delegate.
            var body = Expression.Convert(Expression.PropertyOrField(obj, propertyName), typeof(TValue));
            return Expression.Lambda<Func<T, TValue>>(body, obj).Compile();
        }

        public static Action<T, TValue> GetPropSetter<T, TValue>(string propertyName)
        {
            var obj = Expression.Parameter(typeof(T), "obj");
            var value = Expression.Parameter(typeof(TValue), "value");
            var member = Expression.PropertyOrField(obj, propertyName);
            // The value is converted to the member's type. A member that cannot be assigned fails
            // here, not at the time of the call.
            var body = Expression.Assign(member, Expression.Convert(value, member.Type));
            return Expression.Lambda<Action<T, TValue>>(body, obj, value).Compile();
        }
    }
}

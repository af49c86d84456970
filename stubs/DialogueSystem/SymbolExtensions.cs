// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.SymbolExtensions): picks the MethodInfo
// out of a call expression.
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace PixelCrushers.DialogueSystem
{
    public static class SymbolExtensions
    {
        /// <summary>The method called by the lambda's body, e.g. () => Method(args); the lambda is never run.</summary>
        public static MethodInfo GetMethodInfo(Expression<Action> expression)
        {
            MethodCallExpression call = expression.Body as MethodCallExpression;
            if (call == null)
            {
                throw new ArgumentException("The expression is not a method call.", "expression");
            }
            return call.Method;
        }
    }
}

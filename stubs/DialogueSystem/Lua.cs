// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.Lua): a registry of C# methods callable by
// name; it runs no Lua code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class Lua
    {
        private sealed class Registration
        {
            public object Target;
            public MethodInfo Method;
        }

        private static readonly Dictionary<string, Registration> functions = new Dictionary<string, Registration>();

        static Lua()
        {
            EngineHost.AddResetHook(functions.Clear);
        }

        /// <summary>Registers (or replaces) a function; target is ignored for static methods.</summary>
        public static void RegisterFunction(string functionName, object target, MethodInfo method)
        {
            functions[functionName] = new Registration { Target = target, Method = method };
        }

        /// <summary>Host: whether a function of that name is registered.</summary>
        public static bool IsRegistered(string functionName)
        {
            return functions.ContainsKey(functionName);
        }

        /// <summary>
        /// Host: calls a registered function with the given arguments (numbers and strings are converted to the
        /// parameter types, as Lua values would be) and returns its result (null for void). Throws
        /// KeyNotFoundException for a name that is not registered; exceptions of the function itself propagate.
        /// </summary>
        public static object Call(string functionName, params object[] args)
        {
            Registration registration;
            if (!functions.TryGetValue(functionName, out registration))
            {
                throw new KeyNotFoundException("Lua function not registered: " + functionName);
            }
            ParameterInfo[] parameters = registration.Method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                object arg = (args != null && i < args.Length) ? args[i] : null;
                values[i] = ConvertArgument(arg, parameters[i].ParameterType);
            }
            try
            {
                return registration.Method.Invoke(registration.Method.IsStatic ? null : registration.Target, values);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static object ConvertArgument(object arg, Type type)
        {
            if (arg == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(arg))
            {
                return arg;
            }
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Exposes getters and setters for ICode state-machine variables to Lua under the names registered
 * in RegisterLuaFunctions, once this component's Start runs. Each call resolves a GameObject by
 * name through FindGameObject, then works on the state machine of every ICodeBehaviour on that
 * object. Getters return the first matching variable of the requested type, falling back to false,
 * 0 or an empty string. Setters funnel through SetStateParameter, which writes the value to all
 * those state machines. SetStateObject first turns a GameObject name into the object to store.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using ICode;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.ICode
{
    /// <summary>
    /// Custom Lua functions to interface with ICode state machines.
    /// Set this project up for ICode compatibility by adding this ICodeLuaFunctions.cs
    /// script to your GameObject with the Dialogue Manager component via
    /// Components > Dialogue System > Third Party > ICode > Lua Functions.
    /// 
    /// * GetStateBool(objectName, variableName): boolean
    /// * GetStateInt(objectName, variableName): number
    /// * GetStateFloat(objectName, variableName): number
    /// * GetStateObject(objectName, variableName): string // GameObject name
    /// * SetStateBool(objectName, variableName, boolean) 
    /// * SetStateInt(objectName, variableName, number) 
    /// * SetStateFloat(objectName, variableName, number) 
    /// * SetStateObject(objectName, variableName, objectNameInOrOutOfScene) 
    /// 
    /// If you have more complex requirements, you can write your own Lua
    /// functions to do what you need.
    /// </summary>
    [AddComponentMenu("Dialogue System/Third Party/ICode/Lua Functions (add to Dialogue Manager)")]
    public class ICodeLuaFunctions : MonoBehaviour
    {

        private void Start()
        {
            // Registration happens in Start, so the Lua functions exist only after this component
            // has started; Lua run before that cannot call them.
            RegisterLuaFunctions();
        }

        private void RegisterLuaFunctions()
        {
            // The lambdas are never executed; they only let GetMethodInfo pick out each method, so
            // the placeholder arguments do not matter.
            Lua.RegisterFunction("GetStateBool", this, SymbolExtensions.GetMethodInfo(() => GetStateBool(string.Empty, string.Empty)));
            Lua.RegisterFunction("GetStateInt", this, SymbolExtensions.GetMethodInfo(() => GetStateInt(string.Empty, string.Empty)));
            Lua.RegisterFunction("GetStateFloat", this, SymbolExtensions.GetMethodInfo(() => GetStateFloat(string.Empty, string.Empty)));
            Lua.RegisterFunction("GetStateObject", this, SymbolExtensions.GetMethodInfo(() => GetStateObject(string.Empty, string.Empty)));
            Lua.RegisterFunction("SetStateBool", null, SymbolExtensions.GetMethodInfo(() => SetStateBool(string.Empty, string.Empty, true)));
            Lua.RegisterFunction("SetStateInt", null, SymbolExtensions.GetMethodInfo(() => SetStateInt(string.Empty, string.Empty, 0)));
            Lua.RegisterFunction("SetStateFloat", null, SymbolExtensions.GetMethodInfo(() => SetStateFloat(string.Empty, string.Empty, 0)));
            Lua.RegisterFunction("SetStateObject", null, SymbolExtensions.GetMethodInfo(() => SetStateObject(string.Empty, string.Empty, null)));
        }

        public static bool GetStateBool(string objectName, string variableName)
        {
            var gameObject = FindGameObject(objectName);
            if (gameObject == null)
            {
                if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: GetStateBool({1}, {2}): object not found", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
                return false;
            }
            if (DialogueDebug.LogInfo) Debug.Log(string.Format("{0}: GetStateBool({1}, {2})", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
            // All ICodeBehaviour components on the object are searched in the order GetComponents
            // returns them, so with several state machines the first one holding a matching
            // variable wins.
            var icodes = gameObject.GetComponents<ICodeBehaviour>();
            foreach (var icode in icodes)
            {
                if (icode.stateMachine != null)
                {
                    // The 'as' cast returns null when the variable is missing or has another type,
                    // such as an FsmInt named like the requested bool, and the search then moves
                    // on to the next component.
                    var p = icode.stateMachine.GetVariable(variableName) as FsmBool;
                    if (p != null) return p.Value;
                }
            }
            if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: GetStateBool({1}, {2}): parameter not found", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
            // A missing object or variable also yields false, so Lua cannot tell "not found" apart
            // from a stored false.
            return false;
        }

        public static int GetStateInt(string objectName, string variableName)
        {
            var gameObject = FindGameObject(objectName);
            if (gameObject == null)
            {
                if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: GetStateInt({1}, {2}): object not found", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
                return 0;
            }
            if (DialogueDebug.LogInfo) Debug.Log(string.Format("{0}: GetStateInt({1}, {2})", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
            var icodes = gameObject.GetComponents<ICodeBehaviour>();
            foreach (var icode in icodes)
            {
                if (icode.stateMachine != null)
                {
                    var p = icode.stateMachine.GetVariable(variableName) as FsmInt;
                    // Returns the first FsmInt found; on any failure the result is 0, the same as
                    // a real zero value.
                    if (p != null) return p.Value;
                }
            }
            if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: GetStateInt({1}, {2}): parameter not found", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
            return 0;
        }

        public static float GetStateFloat(string objectName, string variableName)
        {
            var gameObject = FindGameObject(objectName);
            if (gameObject == null)
            {
                if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: GetStateFloat({1}, {2}): object not found", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
                return 0;
            }
            if (DialogueDebug.LogInfo) Debug.Log(string.Format("{0}: GetStateFloat({1}, {2})", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
            var icodes = gameObject.GetComponents<ICodeBehaviour>();
            foreach (var icode in icodes)
            {
                if (icode.stateMachine != null)
                {
                    var p = icode.stateMachine.GetVariable(variableName) as FsmFloat;
                    // Returns the first FsmFloat found; 0 also stands for "not found".
                    if (p != null) return p.Value;
                }
            }
            if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: GetStateFloat({1}, {2}): parameter not found", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
            return 0;
        }

        public static string GetStateObject(string objectName, string variableName)
        {
            var gameObject = FindGameObject(objectName);
            if (gameObject == null)
            {
                if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: GetStateObject({1}, {2}): object not found", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
                return string.Empty;
            }
            if (DialogueDebug.LogInfo) Debug.Log(string.Format("{0}: GetStateObject({1}, {2})", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
            var icodes = gameObject.GetComponents<ICodeBehaviour>();
            foreach (var icode in icodes)
            {
                if (icode.stateMachine != null)
                {
                    var p = icode.stateMachine.GetVariable(variableName) as FsmObject;
                    // A matching FsmObject whose Value is null is skipped, so a later state
                    // machine can still supply a name; if none has one the result is an empty
                    // string.
                    if (p != null && p.Value != null) return p.Value.name;
                }
            }
            if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: GetStateObject({1}, {2}): parameter not found", new System.Object[] { DialogueDebug.Prefix, objectName, variableName }));
            return string.Empty;
        }

        /// <summary>
        /// typeName only labels the log messages; the value goes to SetVariable as a plain object,
        /// so the caller must pass the type the variable expects.
        /// </summary>
        public static void SetStateParameter(string objectName, string variableName, object value, string typeName)
        {
            var gameObject = FindGameObject(objectName);
            if (gameObject == null)
            {
                if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: SetState{1}({2}, {3}, {4}): object not found", new object[] { DialogueDebug.Prefix, typeName, objectName, variableName, value }));
                return;
            }
            if (DialogueDebug.LogInfo) Debug.Log(string.Format("{0}: SetState{1}({2}, {3}, {4})", new object[] { DialogueDebug.Prefix, typeName, objectName, variableName, value }));
            var icodes = gameObject.GetComponents<ICodeBehaviour>();
            // Unlike the getters, this does not stop at the first match: every state machine on
            // the object gets SetVariable, and nothing reports whether any of them held the
            // variable.
            foreach (var icode in icodes)
            {
                if (icode.stateMachine != null)
                {
                    icode.stateMachine.SetVariable(variableName, value);
                }
            }
        }

        public static void SetStateBool(string objectName, string variableName, bool value)
        {
            SetStateParameter(objectName, variableName, value, "Bool");
        }

        public static void SetStateInt(string objectName, string variableName, int value)
        {
            SetStateParameter(objectName, variableName, value, "Int");
        }

        public static void SetStateFloat(string objectName, string variableName, float value)
        {
            SetStateParameter(objectName, variableName, value, "Float");
        }

        public static void SetStateObject(string objectName, string variableName, string objectValueName)
        {
            // A null or empty name means "clear the variable": objectValue stays null and null is
            // written.
            bool isNull = string.IsNullOrEmpty(objectValueName);
            var objectValue = isNull ? null : FindGameObject(objectValueName);
            // A non-empty name that finds no GameObject writes nothing. For example, "Door" with
            // no such object only logs a warning, leaving the old value in place.
            if (isNull || (objectValue != null))
            {
                SetStateParameter(objectName, variableName, objectValue, "Object");
                return;
            }
            if (DialogueDebug.LogWarnings) Debug.Log(string.Format("{0}: SetStateObject({1}, {2}, {3}): object value not found", new object[] { DialogueDebug.Prefix, objectName, variableName, objectValueName }));
        }

        /// <summary>
        /// Every name lookup in this class, including object values, goes through this one method,
        /// so changing how names resolve happens here only.
        /// </summary>
        private static GameObject FindGameObject(string objectName)
        {
            // Standard Dialogue System function:
            return Tools.GameObjectHardFind(objectName);
        }

    }
}

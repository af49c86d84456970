// Stand-in for the ICode state-machine asset (ICode.FsmVariable): a named, typed value that a StateMachine holds.
using System;

namespace ICode
{
    /// <summary>Base of the typed variables; a host names it and adds it with StateMachine.AddVariable.</summary>
    public abstract class FsmVariable
    {
        public string Name { get; set; }

        internal abstract void SetValue(object value);
    }

    public class FsmBool : FsmVariable
    {
        public bool Value { get; set; }

        internal override void SetValue(object value)
        {
            Value = Convert.ToBoolean(value);
        }
    }

    public class FsmInt : FsmVariable
    {
        public int Value { get; set; }

        internal override void SetValue(object value)
        {
            Value = Convert.ToInt32(value);
        }
    }

    public class FsmFloat : FsmVariable
    {
        public float Value { get; set; }

        internal override void SetValue(object value)
        {
            Value = Convert.ToSingle(value);
        }
    }

    public class FsmObject : FsmVariable
    {
        public UnityEngine.Object Value { get; set; }

        internal override void SetValue(object value)
        {
            Value = (UnityEngine.Object)value;
        }
    }
}

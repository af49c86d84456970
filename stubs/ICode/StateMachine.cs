// Stand-in for the ICode state-machine asset (ICode.StateMachine): keeps typed variables by name; runs no states.
using System.Collections.Generic;

namespace ICode
{
    public class StateMachine
    {
        private readonly Dictionary<string, FsmVariable> variables = new Dictionary<string, FsmVariable>();

        /// <summary>Host: declares a variable (replacing one of the same name).</summary>
        public void AddVariable(FsmVariable variable)
        {
            variables[variable.Name] = variable;
        }

        /// <summary>The variable of that name, or null.</summary>
        public FsmVariable GetVariable(string name)
        {
            FsmVariable variable;
            return name != null && variables.TryGetValue(name, out variable) ? variable : null;
        }

        /// <summary>
        /// Sets a declared variable, converting the value to its type (int to float and the like);
        /// a name the machine does not hold is ignored.
        /// </summary>
        public void SetVariable(string name, object value)
        {
            FsmVariable variable = GetVariable(name);
            if (variable != null)
            {
                variable.SetValue(value);
            }
        }
    }
}

// Stand-in for the ICode state-machine asset (ICode.ICodeBehaviour): the component that holds a state machine.
using UnityEngine;

namespace ICode
{
    public class ICodeBehaviour : MonoBehaviour
    {
        /// <summary>Null until the host assigns one (as the inspector would).</summary>
        public StateMachine stateMachine;
    }
}

/*
 * Defines sequencer commands that set an ICode state-machine variable by calling the
 * ICodeLuaFunctions setters. Their parameters are subject, variable name and value. A shared base
 * class turns the keywords "this", "speaker" and "listener" into actor names. Each command does
 * its work in Start and ends itself at once.
 */
using System;
using UnityEngine;
using ICode;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class BaseStateMachineSequencerCommand : SequencerCommand
    {
        public string GetSubjectName(int index)
        {
            // Keyword mapping: "this" or "speaker" becomes the sequencer's speaker name and
            // "listener" the listener's name. When that actor is null, the literal keyword is kept
            // and is then looked up as an object name. Any other text is returned unchanged.
            string subjectName = GetParameter(index);
            if (string.Equals(subjectName, "this") || string.Equals(subjectName, "speaker"))
            {
                if (Sequencer.Speaker != null) subjectName = Sequencer.Speaker.name;
            }
            if (string.Equals(subjectName, "listener"))
            {
                if (Sequencer.Listener != null) subjectName = Sequencer.Listener.name;
            }
            return subjectName;
        }
    }

    public class SequencerCommandSetStateBool : BaseStateMachineSequencerCommand
    {
        /// <summary>
        /// Set a BooleanData to the specified value.
        /// </summary>
        public void Start()
        {
            try
            {
                // A missing or unparsable third parameter falls back to false, so the variable is
                // then set to false rather than left alone.
                PixelCrushers.DialogueSystem.ICode.ICodeLuaFunctions.SetStateBool(GetSubjectName(0), GetParameter(1), GetParameterAsBool(2, false));
            }
            finally
            {
                // Stop sits in finally so the command always ends, even when the setter throws,
                // rather than staying active in the sequence.
                Stop();
            }
        }
    }

    public class SequencerCommandSetStateFloat : BaseStateMachineSequencerCommand
    {
        /// <summary>
        /// Set a FloatData to the specified value.
        /// </summary>
        public void Start()
        {
            try
            {
                // The value defaults to 0 when the third parameter is missing or unparsable.
                PixelCrushers.DialogueSystem.ICode.ICodeLuaFunctions.SetStateFloat(GetSubjectName(0), GetParameter(1), GetParameterAsFloat(2, 0));
            }
            finally
            {
                Stop();
            }
        }
    }

    public class SequencerCommandSetStateInt : BaseStateMachineSequencerCommand
    {
        /// <summary>
        /// Set an IntegerData to the specified value.
        /// </summary>
        public void Start()
        {
            try
            {
                // The value defaults to 0 when the third parameter is missing or unparsable.
                PixelCrushers.DialogueSystem.ICode.ICodeLuaFunctions.SetStateInt(GetSubjectName(0), GetParameter(1), GetParameterAsInt(2, 0));
            }
            finally
            {
                Stop();
            }
        }
    }

    public class SequencerCommandSetStateObject : BaseStateMachineSequencerCommand
    {
        /// <summary>
        /// Set an object variable to the named GameObject.
        /// </summary>
        public void Start()
        {
            try
            {
                // The third parameter is a GameObject name; leaving it empty clears the variable
                // to null, while a name that matches no object leaves the variable unchanged.
                PixelCrushers.DialogueSystem.ICode.ICodeLuaFunctions.SetStateObject(GetSubjectName(0), GetParameter(1), GetParameter(2));
            }
            finally
            {
                Stop();
            }
        }
    }
}

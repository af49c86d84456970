// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.SequencerCommand): a command component
// that reads the parameters and sequencer the host gives it, and removes itself when it stops.
using System.Globalization;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class SequencerCommand : MonoBehaviour
    {
        private string[] parameters = new string[0];

        protected Sequencer Sequencer { get; private set; }

        /// <summary>True from Initialize until Stop.</summary>
        public bool IsPlaying { get; private set; }

        /// <summary>
        /// Host: gives the command its sequencer and parameters. Call it right after AddComponent, before the
        /// frame in which the command's Start runs.
        /// </summary>
        public void Initialize(Sequencer sequencer, params string[] parameters)
        {
            Sequencer = sequencer;
            this.parameters = parameters ?? new string[0];
            IsPlaying = true;
        }

        /// <summary>Parameter i, or null when there are fewer parameters.</summary>
        protected string GetParameter(int i)
        {
            return (i >= 0 && i < parameters.Length) ? parameters[i] : null;
        }

        protected bool GetParameterAsBool(int i, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetParameter(i), out value) ? value : defaultValue;
        }

        protected float GetParameterAsFloat(int i, float defaultValue)
        {
            float value;
            return float.TryParse(GetParameter(i), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        protected int GetParameterAsInt(int i, int defaultValue)
        {
            int value;
            return int.TryParse(GetParameter(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>Ends the command: it stops playing and its component is destroyed at the end of the frame.</summary>
        protected void Stop()
        {
            IsPlaying = false;
            Destroy(this);
        }
    }
}

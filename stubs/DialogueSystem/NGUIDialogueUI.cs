// Stand-in for the Dialogue System for Unity's NGUI support (PixelCrushers.DialogueSystem.NGUIDialogueUI and its
// controls): panels that keep what they show, so a host can read it; nothing is drawn.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>A subtitle panel: holds the line it shows.</summary>
    public class NGUISubtitleControls : AbstractUISubtitleControls
    {
        public bool IsVisible { get; private set; }

        /// <summary>The line shown, or null while hidden.</summary>
        public Subtitle CurrentSubtitle { get; private set; }

        public override void Hide()
        {
            IsVisible = false;
            CurrentSubtitle = null;
        }

        public override void ShowSubtitle(Subtitle subtitle)
        {
            CurrentSubtitle = subtitle;
            IsVisible = true;
        }
    }

    /// <summary>The player's reply menu: holds the choices it shows.</summary>
    public class NGUIResponseMenuControls
    {
        public bool IsVisible { get; private set; }

        /// <summary>The line the replies answer (may be null).</summary>
        public Subtitle Subtitle { get; private set; }

        /// <summary>The choices shown, or null while hidden.</summary>
        public Response[] Responses { get; private set; }

        public float Timeout { get; private set; }

        public void ShowResponses(Subtitle subtitle, Response[] responses, float timeout)
        {
            Subtitle = subtitle;
            Responses = responses;
            Timeout = timeout;
            IsVisible = true;
        }
    }

    /// <summary>The NPC and PC subtitle panels and the response menu.</summary>
    public class NGUIDialogueControls : AbstractDialogueUIControls
    {
        public NGUISubtitleControls npcSubtitle = new NGUISubtitleControls();
        public NGUISubtitleControls pcSubtitle = new NGUISubtitleControls();
        public NGUIResponseMenuControls responseMenu = new NGUIResponseMenuControls();

        public override AbstractUISubtitleControls NPCSubtitle
        {
            get { return npcSubtitle; }
        }

        public override AbstractUISubtitleControls PCSubtitle
        {
            get { return pcSubtitle; }
        }
    }

    public class NGUIDialogueUI : MonoBehaviour
    {
        /// <summary>Host: the panels, to read what is shown.</summary>
        public NGUIDialogueControls dialogue = new NGUIDialogueControls();

        public virtual AbstractDialogueUIControls Dialogue
        {
            get { return dialogue; }
        }

        /// <summary>The player's lines go to the PC panel, everyone else's to the NPC panel.</summary>
        public virtual void ShowSubtitle(Subtitle subtitle)
        {
            SubtitleControlsFor(subtitle).ShowSubtitle(subtitle);
        }

        public virtual void HideSubtitle(Subtitle subtitle)
        {
            SubtitleControlsFor(subtitle).Hide();
        }

        public virtual void ShowResponses(Subtitle subtitle, Response[] responses, float timeout)
        {
            dialogue.responseMenu.ShowResponses(subtitle, responses, timeout);
        }

        private AbstractUISubtitleControls SubtitleControlsFor(Subtitle subtitle)
        {
            return (subtitle != null && subtitle.speakerInfo != null && subtitle.speakerInfo.IsPlayer)
                ? Dialogue.PCSubtitle
                : Dialogue.NPCSubtitle;
        }
    }
}

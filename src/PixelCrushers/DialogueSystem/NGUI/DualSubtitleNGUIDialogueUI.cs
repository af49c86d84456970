/*
 * Keeps the player's and the current conversant's subtitles on separate panels, leaving each
 * visible until it is replaced, and clears the player panel while responses are shown.
 */
using UnityEngine;


namespace PixelCrushers.DialogueSystem.NGUI
{
    public class DualSubtitleNGUIDialogueUI : NGUIDialogueUI
    {
        public override void ShowSubtitle(Subtitle subtitle)
        {
            // Player lines go to the PC panel and lines from the current conversant go to the NPC
            // panel; any other speaker's subtitle is not shown at all.
            if (subtitle.speakerInfo.IsPlayer)
            {
                DirectSubtitle(subtitle, Dialogue.PCSubtitle);
            }
            else if (subtitle.speakerInfo.transform == DialogueManager.CurrentConversant)
            {
                DirectSubtitle(subtitle, Dialogue.NPCSubtitle);
            }
        }

        private void DirectSubtitle(Subtitle subtitle, AbstractUISubtitleControls subtitleControls)
        {
            // Hiding before showing resets the panel, so a new line replaces whatever that panel
            // showed before.
            subtitleControls.Hide();
            subtitleControls.ShowSubtitle(subtitle);
        }

        /// <summary>
        /// Left empty on purpose, so a finished subtitle stays on screen until the next line for
        /// the same panel replaces it.
        /// </summary>
        public override void HideSubtitle(Subtitle subtitle)
        {
        }

        public override void ShowResponses(Subtitle subtitle, Response[] responses, float timeout)
        {
            Dialogue.PCSubtitle.Hide(); // Turn off PC subtitle while responses are showing.
            base.ShowResponses(subtitle, responses, timeout);
        }

    }

}

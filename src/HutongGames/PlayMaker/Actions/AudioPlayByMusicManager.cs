/*
 * Plays a clip through MusicManagerHelper on the owner's AudioSource, chosen by musickey and
 * musicIndex. It then polls the source every frame until it stops playing, at which point
 * finishedEvent is sent and the action finishes. Until then the volume setting is kept applied.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [TooltipAttribute("Plays the Audio Clip set with Set Audio Clip or in the Audio Source inspector on a Game Object. Optionally plays a one shot Audio Clip.")]
    [ActionCategoryAttribute((ActionCategory)46)]
    public class AudioPlayByMusicManager : FsmStateAction
    {
        [CheckForComponentAttribute(typeof(AudioSource))]
        [RequiredFieldAttribute]
        [TooltipAttribute("The GameObject with an AudioSource component.")]
        public FsmOwnerDefault gameObject;
        [HasFloatSliderAttribute(0, 1)]
        [TooltipAttribute("Set the volume.")]
        public FsmFloat volume;
        public FsmString musickey;
        public FsmInt musicIndex;
        [TooltipAttribute("Event to send when the AudioClip finishes playing.")]
        public FsmEvent finishedEvent;

        AudioSource audio;

        public override void Reset()
        {
            gameObject = null;
            volume = 1f;
            finishedEvent = null;
        }

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            // Without an object or an AudioSource, the action finishes at once and nothing is
            // played.
            if (go != null)
            {
                audio = go.GetComponent<AudioSource>();
                if (audio != null)
                {
                    MusicManagerHelper.PlayOneShotExtenction(audio, musickey.Value,musicIndex.Value);
                    
                    // Returning without Finish keeps the action alive so OnUpdate can watch for
                    // the end of playback.
                    return;
                }
            }
            Finish();
        }

        public override void OnUpdate()
        {
            if (audio == null)
            {
                Finish();
            }
            else if (!audio.isPlaying)
            {
                // finished playing
                Fsm.Event(finishedEvent);
                Finish();
            }
            else if (!volume.IsNone && volume.Value != audio.volume)
            {
                audio.volume = volume.Value;
            }
        }
    }
}

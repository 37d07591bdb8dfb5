/*
 * Drives the companion's Spine animations for gameplay events by forwarding each request to the
 * character wrapper, either as a switch to an animation set or as a one-shot interrupt. Two flags
 * gate the requests. While charging, idle, cheer, ducking and further charge requests are ignored
 * until PlaySpawnAnimation clears the flag. The ducking flag changes only on an actual transition.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {

    public class CompanionCharacter : MonoBehaviour {

        private const string ANIM_CHEER = "pelican_celebrate_in_game";


        public SpineCharacterWrapper characterWrapper;
        public Spine.Unity.BoneFollower handFollower;
        private bool _isDucking = false;
        /// <summary>
        /// Set by PlayChargeAnimation and cleared only by PlaySpawnAnimation; the win and lose
        /// animations play without touching it.
        /// </summary>
        private bool _isCharging = false;

        public bool IsDucking {
            // Assigning the current value does nothing. While charging, the enter and leave
            // methods leave _isDucking unchanged, so the next assignment is compared against the
            // old state: setting true while charging keeps it false, and a later true tries the
            // protect animation again.
            set {
                if (_isDucking && !value) {
                    LeaveDuckingState();
                } else if (!_isDucking && value) {
                    EnterDuckingState();
                }
            }
            get { return _isDucking; }
        }

        public void PlayIdleAnimation() {
            if (!_isCharging) {
                PlayAnimationSet(ANIMSET_IDLE);
            }
        }

        public void PlayWinAnimation() {
            PlayAnimationSet(ANIMSET_WIN, true);
        }

        public void PlayLoseAnimation() {
            PlayAnimationSet(ANIMSET_LOSE);
        }

        public void PlayCheerAnimation() {
            if (!_isCharging) {
                PlayOneTimeAnimation(ANIM_CHEER);
            }
        }

        public void PlayChargeAnimation() {
            if (!_isCharging) {
                _isCharging = true;
                PlayAnimationSet(ANIMSET_CHARGE);
            }
        }

        public void PlaySpawnAnimation() {
            // Clears charging first so that idle, cheer, ducking and charge requests are accepted
            // again, then calls the wrapper directly with the power-up set and true for
            // isSkippingExit.
            _isCharging = false;
            characterWrapper.SwitchToAnimationSet(ANIMSET_POWERUP, true);
        }

        private readonly SpineCharacterAnimationSet ANIMSET_IDLE = new SpineCharacterAnimationSet(null, "pelican_idle_01");
        private readonly SpineCharacterAnimationSet ANIMSET_WIN = new SpineCharacterAnimationSet("pelican_celebrate_end_of_game_in", "pelican_celebrate_end_of_game_loop");
        private readonly SpineCharacterAnimationSet ANIMSET_LOSE = new SpineCharacterAnimationSet("pelican_failed");
        private readonly SpineCharacterAnimationSet ANIMSET_CHARGE = new SpineCharacterAnimationSet("pelican_charged_in", "pelican_charged_loop");
        /// <summary>
        /// Has only in and out animations, with null for the loop.
        /// </summary>
        private readonly SpineCharacterAnimationSet ANIMSET_PROTECT = new SpineCharacterAnimationSet("pelican_protect_in", null, "pelican_protect_out");
        private readonly SpineCharacterAnimationSet ANIMSET_POWERUP = new SpineCharacterAnimationSet("pelican_powerup_01", "pelican_idle_01");

        private void EnterDuckingState() {
            if (!_isCharging) {
                PlayAnimationSet(ANIMSET_PROTECT, true);
                _isDucking = true;
            }
        }

        private void LeaveDuckingState() {
            if (!_isCharging) {
                PlayAnimationSet(ANIMSET_IDLE);
                _isDucking = false;
            }
        }

        private void PlayAnimationSet(SpineCharacterAnimationSet animationSet, bool isSkippingExit = false) {
            characterWrapper.SwitchToAnimationSet(animationSet, isSkippingExit);
        }

        private void PlayOneTimeAnimation(string animationName) {
            characterWrapper.InterruptWithOneShotAnimation(animationName);
        }

    }
}

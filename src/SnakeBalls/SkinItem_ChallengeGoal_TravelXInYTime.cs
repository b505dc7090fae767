/*
 * Runs a challenge in which the snake must cover a set distance before a countdown ends.
 * OnChallengeStart resets the flags and refills the timer. Each OnUpdateChallenge then copies the
 * snake's distance, and marks the challenge completed once the target is reached. Otherwise it
 * counts the timer down and marks it completed and failed when the timer hits zero. Updates stop
 * once the challenge ends or completes, and every update that gets past those checks calls
 * NotifyGoalProgress.
 */
using UnityEngine;
using UniLocalisation;
using GameFramework;
using System;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoal_TravelXInYTime")]
    public class SkinItem_ChallengeGoal_TravelXInYTime : SkinItem_ChallengeGoalBase
    {
        public float distance = 120.0f; // distance to travel in meters
        public float time = 30.0f;

        private float distanceTraveled = 0;
        private float timeRemaining = 0;
        private bool challengeCompleted = false;
        private bool challengeInProgress = false;
        private bool challengeFailed = false;


        public override string GetProgressionText()
        {
            // Both distances are truncated to whole meters, so 57.8 traveled shows as "57m / 120m"
            // followed by the formatted time left.
            return ((int)distanceTraveled) + "m / " + ((int)distance) + "m " + GetTimeInMinutesAndSeconds(timeRemaining);
        }

        public override bool CheckIfChallengeCompleted()
        {
            return challengeCompleted;
        }

        public override bool CheckIfChallengeSuccessfull()
        {
            // Only the failure flag is checked, so this also returns true while the challenge is
            // still running.
            return challengeFailed == false;
        }

        public override string GetMissionText()
        {
            // The localized template's XXX placeholder receives the distance and YYY receives the
            // full time limit.
            return ZHLocalization.GetString("Challenge_Mission_TravelXInYTime").Replace("XXX", distance.ToString()).Replace("YYY", GetTimeInMinutesAndSeconds(time));
        }

        protected override void OnChallengeStart()
        {
            challengeFailed = false;
            challengeCompleted = false;
            challengeInProgress = true;
            // The countdown restarts from the full limit on every start.
            timeRemaining = time;
        }

        protected override void OnChallengeEnd()
        {
            challengeInProgress = false;
        }

        protected override void OnChallengeCompleted(bool success)
        {
            // Completion is set whatever the success value is, which makes later updates return
            // early.
            challengeCompleted = true;
        }

        protected override void OnUpdateChallenge()
        {
            if (challengeInProgress == false)
            {
                return;
            }

            if (challengeCompleted == true)
            {
                return;
            }

            // The distance is read from the snake each frame rather than summed here.
            distanceTraveled = BallSnake.Instance.DistanceTraveled;
            if(distanceTraveled >= distance)
            {
                // Challenge is done!
                challengeCompleted = true;
            }
            else
            {
                // Status not there yet.
                timeRemaining -= Time.deltaTime;
                if(timeRemaining <= 0)
                {
                    // Clamping keeps the displayed time from going negative.
                    timeRemaining = 0;
                    challengeCompleted = true;
                    challengeFailed = true;
                }
            }

            NotifyGoalProgress();
        }

        //---------------------------------------------
        private string GetTimeInMinutesAndSeconds(float timeInSeconds)
        {
            // Adding 0.99 rounds partial seconds up for display: 29.2 seconds left shows 00:30,
            // while exactly 0 shows 00:00.
            TimeSpan t = TimeSpan.FromSeconds(timeInSeconds+0.99f);
            return string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
        }
    }
}

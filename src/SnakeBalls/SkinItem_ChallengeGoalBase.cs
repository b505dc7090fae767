/*
 * Base for challenge goals kept as skin items. Public Notify methods are called from outside and
 * forward to protected virtual hooks that subclasses override. Subclasses also decide completion,
 * success and the mission and progression texts. A subclass calls NotifyGoalProgress to raise
 * onGoalProgress, which display components listen to.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoalBase")]
	public abstract class SkinItem_ChallengeGoalBase : SkinItemBase {

		public System.Action onGoalProgress;
		public ChallengeLocalisedMissionTextModifiers modifiers;

		public void NotifyChallengeStart() {
			OnChallengeStart();
		}

		public void NotifyChallengeEnd() {
			OnChallengeEnd();
		}
	
		public void NotifyChallengeCompleted(bool success) {
			OnChallengeCompleted(success);
				
		}
		
		public void NotifyUpdateChallenge() {
			
			OnUpdateChallenge();
		}
	
		/// <summary>
		/// By default a goal never completes on its own, so a subclass must override this to
		/// finish.
		/// </summary>
		public virtual bool CheckIfChallengeCompleted() {
			return false;
		}
	
		/// <summary>
		/// By default, completion counts as success; timed goals override this to report failure.
		/// </summary>
		public virtual bool CheckIfChallengeSuccessfull() {
			return true;
		}
		
		public string GetMissionText(bool includeModifiers) {
			if(includeModifiers) {
				return GetMissionTextWithModifiers();
			}
			
			return GetMissionText ();
		}

		public virtual string GetMissionText() {
			return string.Empty;
		}

		/// <summary>
		/// The modifiers' text is appended directly after the base text, with no separator added.
		/// </summary>
		public virtual string GetMissionTextWithModifiers() {

			string text = this.GetMissionText();

			if(modifiers != null) {
				text += modifiers.GetMissionText();
			} 

			return text;
		}

		public virtual string GetProgressionText() {
			return string.Empty;
		}

		protected virtual void OnChallengeStart() {

		}
		
		protected virtual void OnChallengeEnd() {
			
		}

		protected virtual void OnChallengeCompleted(bool success) {

		}
		
		protected virtual void OnUpdateChallenge() {
			
		}
		/// <summary>
		/// The null check avoids invoking the delegate when nothing has subscribed.
		/// </summary>
		protected void NotifyGoalProgress() {
			if(onGoalProgress != null) {
				onGoalProgress();
			} 
		}
	}
}

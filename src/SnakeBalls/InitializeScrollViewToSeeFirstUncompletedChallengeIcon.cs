/*
 * Scrolls a challenge list so the first skin selector whose challenge isn't completed comes into
 * view, falling back to the last selector when all are completed. OnEnable arms a one-shot flag
 * that LateUpdate consumes, so the scroll happens after that frame's updates. With onlyFirstTime
 * set, only the first enable ever scrolls.
 */
using UnityEngine;
using UnityEngine.UI;

using UniSkin;
using GameFramework.SimpleGame.Skin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/InitializeScrollViewToSeeFirstUncompletedChallengeIcon")]
	public class InitializeScrollViewToSeeFirstUncompletedChallengeIcon : MonoBehaviour
	{
		public ScrollRect scrollRect;
		public SkinSelectorsSpawner skinSelectorsSpanwer;
		public bool onlyFirstTime = true;

		/// <summary>
		/// Starts true, so the first LateUpdate scrolls even if OnEnable has not re-armed it.
		/// </summary>
		private bool firstUpdate = true;
		private bool alreadyInitialized;

		// @private
		private Transform Target
		{
			get 
			{
				// Every selector must carry a ChallengeIconCompletion component, because its
				// result is read without a null check.
				foreach ( SkinSelector selector in skinSelectorsSpanwer.SkinSelectors )
				{
					ChallengeIconCompletion challengeIconCompletion = selector.GetComponent<ChallengeIconCompletion>();
					
					if ( challengeIconCompletion.ChallengeCompleted == false )
					{
						return selector.transform;
					}
				}

				if ( skinSelectorsSpanwer.SkinSelectors.Count > 0 )
				{
					return skinSelectorsSpanwer.SkinSelectors[ skinSelectorsSpanwer.SkinSelectors.Count - 1 ].transform;
				}
				
				// Null is returned only when the spawner has no selectors, and
				// InitializeScrollView then does nothing.
				return null;
			}
		}
		
		// Unity
		void OnEnable () 
		{
			this.firstUpdate = true;
		}

		void LateUpdate () 
		{
			if ( this.firstUpdate == true )
			{
				FirstUpdate ();

				this.firstUpdate = false;
			}
		}

		void FirstUpdate () 
		{
			if ( this.onlyFirstTime == true && this.alreadyInitialized == true )
			{
				return;
			}

			this.alreadyInitialized = true;

			InitializeScrollView();
		}

		void InitializeScrollView () 
		{
			Transform target = Target;
			if ( target == null )
			{
				return;
			}

			RectTransform content = this.scrollRect.content;
			
			// The target's world position is converted into the content parent's local space.
			// Subtracting its y moves the content so the target sits at the parent's vertical
			// origin; a target at local y -400, for example, raises the content by 400.
			Vector2 deltaLocalPosition = content.parent.InverseTransformPoint ( target.position );
			content.localPosition -= deltaLocalPosition.y * Vector3.up;

			// After the jump the normalized position can leave 0..1 near the ends of the list, so
			// it is clamped back into the scrollable range.
			float verticalNormalizedPosition = this.scrollRect.verticalNormalizedPosition;
			if ( verticalNormalizedPosition < 0 )
			{
				this.scrollRect.verticalNormalizedPosition = 0;
			}

			else if ( verticalNormalizedPosition > 1 )
			{
				this.scrollRect.verticalNormalizedPosition = 1;
			}
		}
	}
}

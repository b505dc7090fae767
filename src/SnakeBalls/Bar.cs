/*
 * Bar obstacle that keeps its image rect and box collider sized to Height and Width, registers
 * with BarManager while enabled and takes its look from the saved game theme.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls
{
	[AddComponentMenu ("SnakeBalls/Bar")]
	[ExecuteInEditMode]
	[SelectionBase]
	public class Bar : SpawnItem
	{
		public RectTransform imageRectTransform;
		public BoxCollider boxCollider;
		public Image image;

		[SerializeField]
		private float height = 2.10f;
		[SerializeField]
		private float width = 0.16f;

		public float Height
		{
			get{ return height; }

			set
			{
				if (height != value)
				{
					height = value;
					OnSizeChange();
				}
			}
		}

		/// <summary>
		/// Half the height, e.g. 1.05 for the default 2.10.
		/// </summary>
		protected override float Extent
		{
			get{ return Height * 0.5f; }
		}

		public float Width
		{
			get{ return width; }

			set
			{
				if (width != value)
				{
					width = value;
					OnSizeChange();
				}
			}
		}

		private void OnEnable ()
		{
			BarManager.Instance.Register (this);
			// Every theme except LightBlue loads the Base bar sprite; LightBlue keeps the current
			// sprite and tints it black.
			if (PrefData.GetUseGameTheme()== GameTheme.Christmas)
			{
				image.sprite=Resources.Load<Sprite>("GameSprite/" + GameTheme.Base.ToString()+"/Bar");
			}else if (PrefData.GetUseGameTheme()== GameTheme.LightBlue)
			{
				image.color = Color.black;
			}else
			{
				image.sprite= Resources.Load<Sprite>("GameSprite/" + GameTheme.Base.ToString() + "/Bar");
			}
		}

		private void OnDisable ()
		{
			if (BarManager.Instance != null)
				BarManager.Instance.Unregister (this);
		}

		private void OnSizeChange ()
		{
			Vector2 rectSize = imageRectTransform.sizeDelta;
			// Divides by local scale so the scaled rect measures width by height * 1.15, e.g.
			// height 2.1 at scale 1 gives 2.415; the collider is given the same unscaled numbers.
			rectSize.x = width / imageRectTransform.localScale.x;
			rectSize.y = height*1.15f / imageRectTransform.localScale.y;
			imageRectTransform.sizeDelta = rectSize;
			boxCollider.size = new Vector3 (rectSize.x , rectSize.y , 1);
		}
	}
}

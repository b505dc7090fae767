/*
 * Keeps one scene-wide factory that takes BallItem objects from its pool and parents each under
 * ballItemsRoot. The first instance to wake becomes Instance and runs the pool's Awake; later ones
 * destroy their own GameObject.
 */
using UnityEngine;
using UniPool;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BallItemFactory")]
    public class BallItemFactory : Pool<BallItem>
    {
        public Transform ballItemsRoot;

        private static BallItemFactory instance;

        public static BallItemFactory Instance { get { return instance; } }

        public BallItem CreateBallItem()
        {
			BallItem ballItem = CreatePoolInstance();
            // Passing false keeps the item's local position, rotation and scale instead of
            // preserving its world placement.
            ballItem.transform.SetParent(ballItemsRoot, false);
            return ballItem;
        }

        public void RealClear()
        {
            Debug.Log("RealClear");
            // Only items under ballItemsRoot are reached, and inactive ones are skipped by
            // default.
            var objects = ballItemsRoot.GetComponentsInChildren<BallItem>();
            for (int i = 0; i < objects.Length; i++)
            {
                objects[i].DestroyPoolInstance();
            }
        }

        protected override void Awake()
        {            
            if (instance == null)
            {
                instance = this;
                base.Awake();
            }
            else
            {
                Debug.LogWarning("A singleton can only be instantiated once!");

                Destroy(gameObject);
            }
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }       
    }
}

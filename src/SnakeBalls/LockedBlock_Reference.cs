/*
 * Adds a LockedBlock reference to a GameObject as a component that can be assigned in the
 * inspector.
 */
using GameFramework.SimpleGame;
using LitJson;
using UnityEngine;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/LockedBlock_Reference")]
    public class LockedBlock_Reference : MonoBehaviour
    {
        public LockedBlock lockedBlock;

    }

}

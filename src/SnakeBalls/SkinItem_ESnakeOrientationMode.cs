/*
 * Skin item that carries a snake orientation mode, which defaults to following the tangent.
 */
using UnityEngine;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/SkinItem_ESnakeOrientationMode")]
    public class SkinItem_ESnakeOrientationMode : UniSkin.SkinItemBase
    {
        public ESnakeOrientationMode mode = ESnakeOrientationMode.FollowTangent;
    }
}

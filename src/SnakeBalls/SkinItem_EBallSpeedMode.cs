/*
 * Skin item that carries a ball speed mode set on the component.
 */
using UnityEngine;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/SkinItem_EBallSpeedMode")]
    public class SkinItem_EBallSpeedMode : UniSkin.SkinItemBase
    {
        public EBallSpeedMode mode;
    }
}

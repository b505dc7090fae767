/// <summary>
/// How a skin is obtained. Skin/SkinInfo.xml names these in its SkinGetWay attribute.
/// </summary>
public enum SkinGetWay
{
    coin,
    share,
}

/// <summary>
/// How a skin's head and body sprites are laid out. Skin/SkinInfo.xml names these in its
/// SkinKind attribute.
/// </summary>
public enum SkinKind
{
    Same,
    HeadBigger,
    HeadBodySame,
    HeadBiggerAndTail,
}

/// <summary>
/// Skin family, which picks head sizes and offsets. Normal is a plain ball skin. Skin/SkinInfo.xml
/// names these in its SkinType attribute.
/// </summary>
public enum SkinType
{
    Normal,
    XC,
    YYT1,
    YYT2,
    BFX,
    CR,
    GTX,
    MLA,
    SDX,
    ZZX,
    XK,
    XAX,
    MGDZ,
}

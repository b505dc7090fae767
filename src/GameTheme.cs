/// <summary>
/// Game colour themes. The values are the theme pages' order in the shop (ShopThemeManager casts
/// the page index), and the names are the folder names under Resources/GameSprite.
/// </summary>
public enum GameTheme
{
    Base = 0,
    Christmas = 1,
    Orange = 2,
    LightBlue = 3,
    DarkBlue = 4,
}

// Stand-in engine (not Unity): art assets as plain data: Texture, Texture2D, Sprite, AudioClip, Font, CharacterInfo.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// No pixels are kept here: the bytes are an empty JPEG (start and end markers only).
        public byte[] EncodeToJPG() { return new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }; }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }

        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public struct CharacterInfo
    {
        public int index;
        public float width;
    }

    public sealed class Font : Object
    {
        /// Every character is this wide here, at any size.
        public const float CharacterWidth = 10f;

        public Font() { }

        public Font(string name) { this.name = name; }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { index = ch, width = CharacterWidth };
            return true;
        }
    }
}

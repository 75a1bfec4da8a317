// Stand-in for Unity 4: assets as blank placeholders with a name (textures, fonts, sounds, materials).
namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }
}

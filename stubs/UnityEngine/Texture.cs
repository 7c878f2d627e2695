// Stand-in for the game engine's API (UnityEngine), headless: textures keep only their size; image data is not decoded.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        // Placeholder art (a texture the project does not hold).
        internal Texture2D() : this(64, 64)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Takes the size from a PNG or JPEG header.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24)
                return false;
            if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = BigEndian(data, i + 5, 2);
                        width = BigEndian(data, i + 7, 2);
                        return true;
                    }
                    i += 2 + BigEndian(data, i + 2, 2);
                }
            }
            return false;
        }

        static int BigEndian(byte[] data, int at, int count)
        {
            int v = 0;
            for (int i = 0; i < count; i++)
                v = (v << 8) | data[at + i];
            return v;
        }
    }
}

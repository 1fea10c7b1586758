using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a GIF file into a texture of the size its header gives; the texture keeps the file's
/// bytes, as one frame. Data that is not a GIF gives one blank texture.
/// </summary>
public static class UniGif
{
    public class GifTexture
    {
        public Texture2D texture2d;
    }

    public static List<GifTexture> GetTextureList(byte[] bytes, out int width, out int height, out int frameCount,
        FilterMode filterMode, TextureWrapMode wrapMode, bool debugLog)
    {
        frameCount = 1;
        width = 0;
        height = 0;
        var texture = new Texture2D(1, 1) { filterMode = filterMode, wrapMode = wrapMode };
        if (bytes != null && bytes.Length >= 10 && bytes[0] == 'G' && bytes[1] == 'I' && bytes[2] == 'F')
        {
            width = bytes[6] | bytes[7] << 8;
            height = bytes[8] | bytes[9] << 8;
            texture = new Texture2D(width, height) { filterMode = filterMode, wrapMode = wrapMode };
            texture.LoadImage(bytes);
        }
        else if (debugLog)
        {
            UnityEngine.Debug.LogWarning("UniGif: the data is not a GIF");
        }
        return new List<GifTexture> { new GifTexture { texture2d = texture } };
    }
}

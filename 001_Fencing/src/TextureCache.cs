/*
 * Loads flag and country-text textures through a raw pixel cache under persistentDataPath. The
 * first request for a folder and id decodes the first frame of a GIF TextAsset from Resources with
 * UniGif and writes its raw data to disk. Later requests read those bytes straight into a new
 * mipmapped Texture2D of the caller's size and format. On devices below 700 MB of system memory,
 * Flags use a low-res GIF and half the requested size.
 */
using System.IO;
using CompleteProject;
using UnityEngine;

public class TextureCache
{
    static bool IsLowMemory
    {
        // systemMemorySize is in megabytes.
        get { return SystemInfo.systemMemorySize < 700; }
    }
    
    
    public static Texture2D LoadTextureFromCache(string folder, string flagId, int width, int height, TextureFormat textureFormat = TextureFormat.RGB565)
    {
        // A null or empty id yields null and touches no file.
        if (string.IsNullOrEmpty(flagId)) return null;
        
        if (folder == "Flags" && IsLowMemory)
        {
            // Example: a 1024x512 flag request becomes 512x256; other folders keep their size.
            width /= 2;
            height /= 2;
        }

        string cachePath = GetCachePath(folder, flagId);

        if (File.Exists(cachePath))
        {
            byte[] bytes = File.ReadAllBytes(cachePath);


            // The byte count must fit this size, format and mip chain for LoadRawTextureData to
            // accept it.
            Texture2D texture = new Texture2D(width, height, textureFormat, true);

            texture.name = folder + "_" + flagId + "_cached";
                
            texture.wrapMode = TextureWrapMode.Clamp;
            texture.anisoLevel = 3;
            texture.filterMode = FilterMode.Trilinear;

            texture.LoadRawTextureData(bytes);
            // Apply(false) uploads the loaded data without regenerating mip levels.
            texture.Apply(false);
            return texture;
        }
        else
        {
            Texture2D texture = LoadTexture(flagId, folder);
            
            // The freshly decoded texture is returned as is; only later calls go through the
            // cache.
            File.WriteAllBytes(cachePath, texture.GetRawTextureData());
            SetNoBackupFlag(cachePath);
            return texture;
        }
    }

    public static void CacheTexture(string folder, string flagId, int width, int height, TextureFormat textureFormat)
    {
        // Fills the cache like the miss branch above but returns nothing; an existing file is
        // kept.
        if (string.IsNullOrEmpty(flagId)) return;
        
        string cachePath = GetCachePath(folder, flagId);

        if (File.Exists(cachePath))
        {
            return;
        }
        else
        {
            Texture2D texture = LoadTexture(flagId, folder);
            
            File.WriteAllBytes(cachePath, texture.GetRawTextureData());
            SetNoBackupFlag(cachePath);
        }
    }

    private static string GetCachePath(string folder, string flagId)
    {
        // Example: folder Flags and id X give persistentDataPath + "/Flags.X.raw".
        var path = Application.persistentDataPath + "/" + folder + "." + flagId + ".raw";
        return path;
    }

    private static Texture2D LoadTexture(string flagId, string folder)
    {
        string path;
        if (folder == "Flags" && IsLowMemory)
        {
            path = folder + "/lowres/" + flagId + ".gif";
        }
        else
        {
            path = folder + "/" + flagId + ".gif";
        }

        
        TextAsset textAsset = Resources.Load<TextAsset>(path);

        if (textAsset == null)
        {
            // A missing asset yields a blank 1024x512 placeholder, which the callers then cache
            // like a real texture.
            return new Texture2D(1024, 512) { name = folder + "_" + flagId + "_not_found" };
        }
        
        var texBytes = textAsset.bytes;
        int w, h, frame;

        var GIFTextureList = UniGif.GetTextureList(
            texBytes,
            out w, out h, out frame
            , FilterMode.Bilinear
            , TextureWrapMode.Clamp
            , false
        );
            
        // Only the first GIF frame is used.
        var texture = GIFTextureList[0].texture2d;
            
        texture.name = folder + "_" + flagId + "_unigif";
            
        texture.wrapMode = TextureWrapMode.Clamp;
        texture.anisoLevel = 3;
        texture.filterMode = FilterMode.Trilinear;
        return texture;
    }

    private static void SetNoBackupFlag(string path)
    {
    }
}

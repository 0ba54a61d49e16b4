using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;

public static class UtilFile
{
    /// <summary>
    /// バイト配列からテクスチャを作成
    /// </summary>
    /// <param name="bytes">バイト列</param>
    /// <returns>Texture2D</returns>
    public static Texture2D ConversionTexture(byte[] bytes)
    {

        // LoadImage replaces the 0×0 size with the decoded image's size.
        var tex = new Texture2D(0, 0, TextureFormat.PVRTC_RGBA2, false, false);
        tex.LoadImage(bytes);
        tex.anisoLevel = 0;
        // Clamp keeps edge pixels from sampling the opposite border.
        tex.wrapMode   = TextureWrapMode.Clamp;

        return tex;
    }

    /// <summary>
    /// 「byte配列」をMD5でハッシュ値を求める
    /// </summary>
    /// <param name="bytes">byte配列列</param>
    /// <returns>ハッシュ値</returns>
    public static string GetMD5Value(byte[] bytes)
    {
        return Util.GetMD5Value(bytes);
    }

    /// <summary>
    /// Makes the directory.
    /// </summary>
    /// <returns><c>true</c>, if directory was made, <c>false</c> otherwise.</returns>
    /// <param name="filePath">File path.</param>
    public static bool MakeDirectory(string filePath)
    {
        bool result = true;

        // Everything before the last '/' is treated as the directory. "a/b/c.txt" creates "a/b/".
        // Without a '/', the path is empty, CreateDirectory throws, and false is returned.
        string[] pathTexts = filePath.Split('/');
        string path = string.Empty;
        for (int ii = 0; ii < pathTexts.Length; ii++)
        {
            if (ii == pathTexts.Length - 1)
            {
                break;
            }
            path += pathTexts[ii] + "/";
        }

        if (!Directory.Exists(path))
        {
            try
            {
                Directory.CreateDirectory(path);
            }
            catch
            {
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// テキストをバイト配列に変換する
    /// </summary>
    /// <returns>The byte from text.</returns>
    /// <param name="text">Text.</param>
    public static byte[] GetByteFromText(string text)
    {
        return Encoding.UTF8.GetBytes(text);
    }

    /// <summary>
    ///   テキストにバイト配列を変換する
    /// </summary>
    /// <returns>The text from byte.</returns>
    /// <param name="bytes">Bytes.</param>
    public static string GetTextFromByte(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// キャッシュディレクトリ配下のファイルパスを取得する
    /// </summary>
    /// <returns>The file paths.</returns>
    public static List<string> RecursiveGetCacheDirectroy(string tempDir)
    {
        List<string> filePaths = new List<string>();


        // Only files inside subdirectories are collected, not files directly in tempDir. The
        // Snapshots match requires tempDir to end with '/'.
        var filePathArray = Directory.GetDirectories(tempDir, "*", SearchOption.TopDirectoryOnly);
        foreach (string f in filePathArray)
        {
            // サーバ側から直接 Snapshotsファイルを配信してもらう関係でスキップする
            if (f == tempDir + "Snapshots")
            {
                continue;
            }

            string[] allFiles = Directory.GetFiles(f, "*", SearchOption.AllDirectories);

            foreach (string allPath in allFiles)
            {
                filePaths.Add(allPath);
            }
        }

        return filePaths;
    }

    /// <summary>
    /// Gets the name of the prefab.
    /// </summary>
    /// <returns>The prefab name.</returns>
    public static string GetPrefabName<T>()
    {
        Type type = typeof(T);
        // A throwaway instance is created just to read PrefabName, so T needs a public
        // parameterless constructor and a string PrefabName property.
        var instance = System.Activator.CreateInstance(type);
        return (string)type.InvokeMember("PrefabName", BindingFlags.GetProperty, null, instance, null);
    }

}

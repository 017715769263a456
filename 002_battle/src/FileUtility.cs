/*
 * Static helpers that clear, create and recursively copy directories, join path parts with '/',
 * and load JSON files. EmptyDirectory and CreateDirectory report failure through a bool and log
 * the error, while CopyDirectory lets exceptions from copying propagate. TryFromJsonFile checks
 * that the file exists, then hands its text to Utility.TryFromJson.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class FileUtility
{
    /// <summary>
    /// Deletes subdirectories first, then top-level files, and keeps the directory itself. It stops
    /// at the first failure and returns false, and whatever was already deleted stays deleted. A
    /// missing path counts as success.
    /// </summary>
    public static bool EmptyDirectory(string path)
    {
        if (!Directory.Exists(path))
        {
            Debug.LogWarning("EmptyDirectory, path not exist!");
            return true;
        }

        /// 清空文件夹
        DirectoryInfo dirInfo = new DirectoryInfo(path);
        DirectoryInfo[] dirs = dirInfo.GetDirectories();
        FileInfo[] files = dirInfo.GetFiles();
        foreach (DirectoryInfo dir in dirs)
        {
            try
            {
                dir.Delete(true);
            }
            catch (Exception e)
            {
                Debug.LogError("FileUtility::EmptyDirectory, Delete Directory failed, " + e.Message);
                return false;
            }
        }

        foreach (FileInfo file in files)
        {
            try
            {
                file.Delete();
            }
            catch (Exception e)
            {
                Debug.LogError("FileUtility::EmptyDirectory, Delete File failed, " + e.Message);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// With clearIfExists, an existing directory is deleted with all its contents and recreated
    /// empty; without it, an existing directory is left as it is and true is returned.
    /// </summary>
    public static bool CreateDirectory(string path, bool clearIfExists = false)
    {
        try {
            if (Directory.Exists(path)) {
                if (!clearIfExists) {
                    return true;
                }
                Directory.Delete(path, true);
            }
            Directory.CreateDirectory(path);
            return true;
        }
        catch (Exception ex) {
            Debug.LogException(ex);
            return false;
        }
    }

    /// <summary>
    /// Recurses into each subdirectory, carrying the exclusion list and overwrite flag along. The
    /// lowercased extension, including its dot, must match an entry exactly, so entries must look
    /// like ".meta". With overwrite false, an existing target file makes File.Copy throw.
    /// </summary>
    public static void CopyDirectory(string srcPath, string dstPath, string[] excludeExtensions = null, bool overwrite = true)
    {
        if (!Directory.Exists(srcPath))
        {
            Debug.LogWarning("src path not exist!");
            return;
        }
        if (!Directory.Exists(dstPath))
        {
            Directory.CreateDirectory(dstPath);
        }
        string[] files = (from path in Directory.GetFiles(srcPath, "*.*", SearchOption.TopDirectoryOnly)
                          where excludeExtensions == null || !excludeExtensions.Contains(Path.GetExtension(path).ToLower())
                          select path).ToArray();
        foreach (string file in files)
        {
            File.Copy(file, PathCombine(new string[] { dstPath, Path.GetFileName(file) }), overwrite);
        }

        string[] directories = Directory.GetDirectories(srcPath, "*", SearchOption.TopDirectoryOnly);
        foreach (string dir in directories)
        {
            CopyDirectory(dir, PathCombine(new string[] { dstPath, Path.GetFileName(dir) }), excludeExtensions, overwrite);
        }
    }

    /// <summary>
    /// Joins the parts without trimming them, so {"a/", "b"} gives "a//b".
    /// </summary>
    public static string PathCombine(params string[] paths)
    {
        return string.Join("/", paths);
    }

    /// <summary>
    /// Reads the whole file as text, and read errors are not caught here; a missing file returns
    /// false with value set to default.
    /// </summary>
    public static bool TryFromJsonFile<T>(string path, out T value)
    {
        if (!File.Exists(path))
        {
            Debug.LogWarning("Json file not exist! path = " + path);
            value = default(T);
            return false;
        }

        string fileContext = File.ReadAllText(path);
        return Utility.TryFromJson<T>(fileContext, out value);
    }
}

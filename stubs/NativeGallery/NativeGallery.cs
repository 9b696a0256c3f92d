// Stand-in for the NativeGallery device plug-in: a permission state, and SaveImageToGallery writes the
// bytes into a gallery folder under Application.persistentDataPath (Gallery/<album>/).
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission
    {
        Granted = 1,
        ShouldAsk = 2
    }

    public delegate void MediaSaveCallback(bool success, string path);

    // Stand-in only: the permission state and what the user answers to a request.
    public static Permission permission = Permission.ShouldAsk;
    public static Permission answerOnRequest = Permission.Granted;

    public static Permission CheckPermission(bool readPermissionOnly)
    {
        return permission;
    }

    public static Permission RequestPermission(bool readPermissionOnly)
    {
        if (permission != Permission.Granted)
        {
            permission = answerOnRequest;
        }
        return permission;
    }

    public static Permission SaveImageToGallery(byte[] mediaBytes, string album, string filename, MediaSaveCallback callback = null)
    {
        if (permission != Permission.Granted || mediaBytes == null)
        {
            if (callback != null)
            {
                callback(false, null);
            }
            return permission;
        }
        string folder = Path.Combine(Application.persistentDataPath, "Gallery", album);
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, filename);
        if (filename.Contains("{0}"))
        {
            int n = 1;
            do
            {
                path = Path.Combine(folder, string.Format(filename, n++));
            }
            while (File.Exists(path));
        }
        File.WriteAllBytes(path, mediaBytes);
        if (callback != null)
        {
            callback(true, path);
        }
        return permission;
    }
}

namespace NativeGalleryNamespace
{
    // The namespace the scripts import; the plug-in's class is the global NativeGallery.
    internal static class NativeGalleryNamespaceMarker
    {
    }
}

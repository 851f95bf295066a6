/*
 * Writes downloaded update content to local paths and removes it again. The WWW and
 * TeldatiaHttpHelper overloads pick text for .txt destinations and raw bytes otherwise. The byte
 * overload unpacks .tar data into the destination's folder instead of saving it. Every write first
 * creates a missing parent folder, and DeleteFile climbs through parent folders, deleting each one
 * left empty. Paths are split on '/' only.
 */
using UnityEngine;
using System;
using System.IO;


public class SoftUpdatesWriter
{

    public void WriteToFile(string iDestPath, WWW iWWW)
    {
        // The extension is lower-cased here, so .TXT also goes through the text overload.
        switch (Path.GetExtension(iDestPath).ToLower())
        {
            case ".txt":
                WriteToFile(iDestPath, iWWW.text);
                break;
            default:
                WriteToFile(iDestPath, iWWW.bytes);
                break;
        }

    }

    public void WriteToFile(string iDestPath, TeldatiaHttpHelper iHttpHelper)
    {
        switch (Path.GetExtension(iDestPath).ToLower())
        {
            case ".txt":
                WriteToFile(iDestPath, iHttpHelper.text);
                break;
            default:
                WriteToFile(iDestPath, iHttpHelper.bytes);
                break;
        }
    }

    public void WriteToFile(string iDestPath, string iText)
    {
        // 檢查資料夾路徑是否存在
        CheckFolder(iDestPath);

        // 寫入純文字檔
        StreamWriter writer = new StreamWriter(iDestPath);
        try
        {
            writer.Write(iText);
        }
        catch (Exception e)
        {
            throw e;
        }
        writer.Close();
    }

    public void WriteToFile(string iDestPath, params byte[] iBytes)
    {
        TeldatiaDebug.LogWarning(iDestPath);
        // 檢查資料夾路徑是否存在
        CheckFolder(iDestPath);

        // This comparison is case-sensitive, so an upper-case .TAR extension is written as a plain
        // file.
        if (Path.GetExtension(iDestPath).Equals(".tar"))
        {
            // Entries are extracted under the folder holding the .tar path; the archive itself is
            // not written to disk.
            string folderPath = iDestPath.Substring(0, iDestPath.LastIndexOf('/'));

            MemoryStream memStream = new MemoryStream(iBytes);

            tar_cs.TarReader tryTo = new tar_cs.TarReader(memStream);
            tryTo.ReadToEnd(folderPath);
        }
        else
        {
            // 寫入二進位格式
            FileStream fileStream = new FileStream(iDestPath, FileMode.Create);
            BinaryWriter borWriter = new BinaryWriter(fileStream);
            try
            {
                borWriter.Write(iBytes);
            }
            catch (Exception e)
            {
                throw e;
            }

            fileStream.Close();
            borWriter.Close();
        }
    }

    public void DeleteFile(string iDestPath)
    {
        try
        {
            if (File.Exists(iDestPath))
            {
                File.Delete(iDestPath);

                CheckFolderIsNull(iDestPath);
            }
            else if (Directory.Exists(iDestPath))
            {
                // Directory.Delete without the recursive flag removes only an empty directory and
                // throws otherwise.
                Directory.Delete(iDestPath);

                CheckFolderIsNull(iDestPath);
            }
            else
            {
                TeldatiaDebug.LogWarning("Invalid path or no read permission. (Path: " + iDestPath + ")");
            }
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void CheckFolder(string iDestPath)
    {
        // E.g. "a/b/c.txt" creates "a/b" when it is missing, while a bare "c.txt" returns without
        // creating anything.
        string[] splitChar = iDestPath.Split('/');
        if (splitChar.Length == 1)
        { // 無資料夾
            return;
        }

        iDestPath = iDestPath.Remove(iDestPath.LastIndexOf('/'));

        if (!Directory.Exists(iDestPath))
        { // 資料夾不存在
            Debug.LogWarning("iDestPath : " + iDestPath);
            Directory.CreateDirectory(iDestPath);
        }
    }

    private void CheckFolderIsNull(string iDestPath)
    {
        string[] splitChar = iDestPath.Split('/');
        if (splitChar.Length > 0)
        {
            iDestPath = iDestPath.Remove(iDestPath.LastIndexOf('/'));
        }

        // Stops at the folder MergeLocalFilePath gives for an empty name, which ends with '/', so
        // a parent equal to it minus the slash is kept.
        if (TordaRixUpdatesConfig.MergeLocalFilePath(string.Empty).Equals(iDestPath + "/"))
        {
            return;
        }

        // 遞迴刪除當中沒東西的資料夾
        string[] dirPath = Directory.GetDirectories(iDestPath);
        string[] filePath = Directory.GetFiles(iDestPath);
        if (dirPath.Length == 0 && filePath.Length == 0)
        {
            // DeleteFile calls back into this method, so empty folders are removed one level at a
            // time upward until a non-empty one or that root.
            DeleteFile(iDestPath);
        }
    }
}

/*
 * Copies a folder tree into a destination folder, keeping relative paths. An existing file is
 * replaced only when its MD5 differs from the source. Install walks the source files and calls
 * CopyFile for each one. CopyFile moves an existing target aside as a .old backup before copying
 * and restores it if an exception occurs. Progress and failure text go to the optional callBack.
 */
using GalriVia;
using System;
using System.Collections.Generic;
using System.IO;

namespace Installer.BLL
{
    public class InstallBLL
    {
        public static void Install(string sourcePath, string destPath, Action<string> callBack = null)
        {
            // A missing source folder does nothing, while a missing destination folder is created
            // first.
            if (!DirectoryBLL.DirectoryExsits(sourcePath))
            {
                return;
            }
            if (!DirectoryBLL.DirectoryExsits(destPath))
            {
                DirectoryBLL.CreateFolder(destPath, FileAttributes.Normal);
            }

            List<FileInfo> files = FileIO.ListAllFiles(sourcePath);
            if (files != null && files.Count > 0)
            {
                foreach (FileInfo file in files)
                {
                    // The relative path is found by removing the full source path (without
                    // trailing separators) from each file path, then dropping leading separators.
                    // For example, source C:\t\x64\ and file C:\t\x64\sub\a.dll give sub\a.dll,
                    // which is copied to destPath\sub\a.dll.
                    string destFileName = Path.Combine(destPath, file.FullName.Substring(Path.GetFullPath(sourcePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                    CopyFile(file.FullName, destFileName, callBack);
                }
            }
        }

        public static void CopyFile(string sourceFile, string destFile, Action<string> callBack = null)
        {
            if (!FileIO.ExistFile(sourceFile))
            {
                return;
            }
            // Any backup left from an earlier run is removed so that the rename below can reuse
            // the .old name.
            FileIO.DeleteFile(destFile + Encrypt.TEXT(".old"));
            try
            {
                if (FileIO.ExistFile(destFile))
                {
                    string md5Source = MD5.Md5File2(sourceFile);
                    string md5Dest = MD5.Md5File2(destFile);
                    // Equal hashes mean identical content, so the copy is skipped and only
                    // reported.
                    if (!md5Source.Equals(md5Dest))
                    {
                        // The previous file is kept as .old until the copy finishes, then the
                        // backup is deleted.
                        FileIO.RenameFile(destFile, destFile + Encrypt.TEXT(".old"));
                        FileIO.CopyFile3(sourceFile, destFile);
                        FileIO.DeleteFile(destFile + Encrypt.TEXT(".old"));
                        if (callBack != null)
                        {
                            string progress = string.Format("复制文件 {0} to {1}", sourceFile, destFile);
                            callBack.Invoke(progress);
                        }
                    }
                    else
                    {
                        if (callBack != null)
                        {
                            string progress = string.Format("相同文件 {0} && {1} 不复制", destFile, sourceFile);
                            callBack.Invoke(progress);
                        }
                    }
                }
                else
                {
                    FileIO.CopyFile3(sourceFile, destFile);
                    if (callBack != null)
                    {
                        string progress = string.Format("复制文件 {0} to {1}", sourceFile, destFile);
                        callBack.Invoke(progress);
                    }
                }
            }
            catch (Exception ex)
            {
                // If a backup exists, dest is deleted and the backup is renamed back, leaving the
                // file as it was before this call. The failure is reported either way.
                string oldFile = destFile + Encrypt.TEXT(".old");
                if (FileIO.ExistFile(oldFile))
                {
                    FileIO.DeleteFile(destFile);
                    FileIO.RenameFile(oldFile, destFile);
                }
                if (callBack != null)
                {
                    string progress = string.Format("复制文件失败 {0} to {1}: {2}", sourceFile, destFile, ex.Message);
                    callBack.Invoke(progress);
                }
            }
        }
    }
}

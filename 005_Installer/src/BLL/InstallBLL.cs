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
                    string destFileName = file.FullName.Replace(sourcePath, destPath);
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
            FileIO.DeleteFile(destFile + Encrypt.TEXT(".old"));
            try
            {
                if (FileIO.ExistFile(destFile))
                {
                    string md5Source = MD5.Md5File2(sourceFile);
                    string md5Dest = MD5.Md5File2(destFile);
                    if (!md5Source.Equals(md5Dest))
                    {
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
            catch (Exception)
            {
            }
        }
    }
}

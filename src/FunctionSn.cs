/*
 * Static helpers for file work on disk: emptying folders, deleting files, stripping .svn folders,
 * copying folders and single files, rewriting android:value on matching meta-data elements of an
 * XML file, and reading or appending line-based log files. No method keeps state between calls.
 * The delete helpers clear a read-only attribute before deleting. The copy helpers never
 * overwrite, so a destination file that already exists makes File.Copy throw.
 */
using System.Collections;
using System.IO;
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

public class FunctionSn
{
    #region FileManager文件管理类

    /// <summary>
    /// 删除文件夹
    /// </summary>
    /// <param name="dir"></param>
    public static void DeleteFolder(string dir)
    {
        // Empties dir but leaves dir itself in place. Entry paths are full paths, so the "svn"
        // test matches anywhere in the path. A match returns from this whole call and leaves the
        // remaining entries of this level untouched.
        foreach (string d in Directory.GetFileSystemEntries(dir))
        {
            if (File.Exists(d))
            {
                //直接当文件进行删除
                if (d.Contains("svn"))
                    return;
                FileInfo fi = new FileInfo(d);
                // Attributes is a flags value, so its text holds "ReadOnly" whenever that flag is
                // set. Resetting it to Normal lets File.Delete remove a read-only file instead of
                // throwing.
                if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    fi.Attributes = FileAttributes.Normal;
                File.Delete(d);
            }
            else
            {
                //删svn文件夹
                if (d.Contains("svn"))
                    return;
                DirectoryInfo d1 = new DirectoryInfo(d);
                // Recurses when the folder holds anything. The non-recursive Directory.Delete
                // needs the folder to be empty.
                if (d1.GetFileSystemInfos().Length != 0)
                {
                    DeleteFolder(d1.FullName);////递归删除子文件夹
                }

                Directory.Delete(d);//删除当前文件夹

            }
        }
    }


    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="fileNameDir"></param>
    public static void DeleteFile(string fileNameDir)
    {
        // A missing path is only logged and nothing else happens. A read-only file has its
        // attribute cleared first, as in DeleteFolder.
        Debug.Log(fileNameDir);
        if (File.Exists(fileNameDir))
        {
            Debug.Log("DeleteFile");
            FileInfo fi = new FileInfo(fileNameDir);
            if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                fi.Attributes = FileAttributes.Normal;
            File.Delete(fileNameDir);
        }
    }


    /// <summary>
    /// 删除.svn文件夹
    /// </summary>
    /// <param name="path"></param>
    public static void FindAllSVNFolder(string path)
    {
        // Works depth first, so each subfolder is searched before it is checked and nested .svn
        // folders go before their parent. Only folder paths ending in ".svn" are removed, together
        // with all their contents.
        string[] allFolder = Directory.GetDirectories(path);
        foreach (string folder in allFolder)
        {
            FindAllSVNFolder(folder);
            if (folder.EndsWith(".svn"))
            {
                DirectoryInfo di = new DirectoryInfo(folder);
                di.Attributes = FileAttributes.Normal;
                Directory.Delete(folder, true);
                Debug.Log(folder);
            }

        }
    }
    /// <summary>
    /// 拷贝整个文件夹
    /// </summary>
    /// <param name="sourcePath"></param>
    /// <param name="destinationPath"></param>
    public static void CopyDirectory(string sourcePath, string destinationPath)
    {
        DirectoryInfo info = new DirectoryInfo(sourcePath);
        // Creates the destination and any missing parents. The recursion repeats this for each
        // subfolder, so the whole tree is rebuilt under destinationPath.
        Directory.CreateDirectory(destinationPath);
        foreach (FileSystemInfo fsi in info.GetFileSystemInfos())
        {
            string destName = Path.Combine(destinationPath, fsi.Name);
            if (fsi is System.IO.FileInfo) //如果是文件，复制文件
                File.Copy(fsi.FullName, destName);
            else  //如果是文件夹，新建文件夹，递归
            {
                Directory.CreateDirectory(destName);
                CopyDirectory(fsi.FullName, destName);
            }
        }
    }
    /// <summary>
    /// 拷贝文件
    /// </summary>
    /// <param name="sourcePath"></param>
    /// <param name="destinationPath"></param>
    public static void CopyFile(string sourcePath, string destinationPath)
    {
        // Nothing happens when the source is missing. An existing destination makes File.Copy
        // throw, since this overload does not overwrite.
        if (File.Exists(sourcePath))
        {
            File.Copy(sourcePath, destinationPath);
        }
    }
    /// <summary>
    /// 解析配置xml
    /// </summary>
    /// <param name="xmlPath">路径</param>
    /// <param name="searchName">value名称</param>
    /// <param name="changeValue">改变后名称</param>
    public static void UpdateXML(string xmlPath, string searchName, string changeValue)
    {
        if (File.Exists(xmlPath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlPath);
            // Elements are matched by qualified name, and every meta-data element whose
            // android:name equals searchName gets android:value set to changeValue. The file is
            // saved even when nothing matched.
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName("meta-data");
            foreach (XmlElement eElement in nodeList)
            {
                if (eElement.GetAttribute("android:name") == searchName)
                {
                    eElement.SetAttribute("android:value", changeValue);
                }
            }
            xmlDoc.Save(xmlPath);
        }
    }
    #endregion
    #region log file 日志文件管理
    /// <summary>
    /// Returns the file's lines in order, without line endings, or null when the file cannot be
    /// opened; an empty file gives an empty list. The path and name are joined with a double slash.
    /// </summary>
    public static ArrayList LoadFile(string path, string name)
    {
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(path + "//" + name);
        }
        catch (Exception)
        {
            return null;
        }
        string line;
        ArrayList arrlist = new ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            arrlist.Add(line);
        }
        sr.Close();
        sr.Dispose();
        return arrlist;
    }
    public static void CreateFile(string path, string name, string info)
    {
        StreamWriter sw;
        // Creates the file when it is missing and otherwise appends. Either way, info is written
        // as one line followed by a newline.
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.AppendText();
        }
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }

    #endregion
}

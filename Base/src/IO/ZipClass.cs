/*
 * Builds zip archives from folders or single files, and extracts them, using SharpZipLib streams.
 * Compress writes either a flat archive of one folder's own files through ZipFileDictory, or a
 * recursive one through _CompressFolder. _CompressFolder walks the folders and hands each file to
 * _AddFile and _CreateZipFile, naming entries relative to the parent of the folder being packed.
 * UnZipFile recreates an archive's folders and files under a target folder. Errors are reported
 * through ErrMessage and a false result, except that errors while adding files in recursive mode
 * are thrown on to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ICSharpCode.SharpZipLib.Checksums;
using ICSharpCode.SharpZipLib.Zip;

namespace Base.IO
{
    /// <summary>
    /// 文件压缩与解压缩 ICSharpCode.SharpZipLib.dll
    /// </summary>
    public class ZipClass
    {
        /// <summary>
        /// Holds the message of the latest error. It is never reset, so it describes the current
        /// call only after a false result or an exception.
        /// </summary>
        public string ErrMessage = "";
        /// <summary>
        /// 压缩文件夹
        /// </summary>
        /// <param name="dir">待压缩的文件夹，带文件目录的文件</param>
        /// <param name="targetFileName">压缩后的文件名（带目录）例如：/Test/aah.zip</param>
        /// <param name="recursive">是否连同子目录下的文件和子目录一起压缩</param>
        /// <returns></returns>
        public bool Compress(string dir, string targetFileName, bool recursive)
        {
            // With recursive false, only the folder's own files are packed via ZipFileDictory.
            // With true, subfolders are walked as well, dir may also name a single file, and an
            // empty dir gives an archive with no entries. The result is true when the target
            // exists afterwards. Exceptions from reading files are not caught here.
            if (System.IO.File.Exists(targetFileName)) return false;//直接返回避免报错
            string[] ReturnBool = new string[2];
            if (!recursive) //不需要递归压缩文件
            {
                ReturnBool[0] = dir; ReturnBool[1] = targetFileName;
                return ZipFileDictory(ReturnBool);
            }

            using (FileStream fileStreamObj = System.IO.File.Create(targetFileName))
            {
                ZipOutputStream zipStream = new ZipOutputStream(fileStreamObj);

                if (dir != string.Empty)
                {
                    _CompressFolder(dir, zipStream, dir);//文件夹不递归压缩时需要指定父级文件夹
                }
                zipStream.Finish(); zipStream.Dispose(); //未关闭流会导致压缩中不能解压缩文件
                zipStream.Close();
            }
            if (System.IO.File.Exists(targetFileName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 压缩文件夹(支持多个文件夹同时压缩 List<string> dirList)
        /// </summary>
        /// <param name="dirList">待压缩的文件夹，带文件目录的文件</param>
        /// <param name="targetFileName">压缩后的文件名（带目录）例如：/Test/aah.zip</param>
        /// <returns></returns>
        public bool Compress(List<string> dirList, string targetFileName)
        {
            // Each folder or file in dirList is packed relative to its own parent. For example,
            // "D:\a\x" and "D:\b\y" become entries under "x\" and "y\", so two folders with the
            // same last name share one prefix in the archive.
            if (System.IO.File.Exists(targetFileName)) return false;//直接返回避免报错
            using (FileStream fileStreamObj = System.IO.File.Create(targetFileName))
            {
                ZipOutputStream zipStream = new ZipOutputStream(fileStreamObj);
                foreach (string dir in dirList)
                {
                    _CompressFolder(dir, zipStream, dir);//文件夹不递归压缩时需要指定父级文件夹
                }
                zipStream.Finish(); zipStream.Dispose(); //未关闭流会导致压缩中不能解压缩文件
                zipStream.Close();
            }
            if (System.IO.File.Exists(targetFileName))
                return true;
            else
                return false;
        }


        /// <summary>
        /// 压缩文件夹下的文件（不递归）
        /// </summary>
        /// <param name="args">[0]待压缩的文件夹，[1]压缩包的存放路径</param>
        /// <returns></returns>
        public bool ZipFileDictory(string[] args)
        {
            // Packs only the files directly in args[0], each read whole into memory. Each entry
            // gets its CRC and size before PutNextEntry, the current time rather than the file's
            // own, and the full path GetFiles returned as its name. File.Create replaces an
            // existing args[1], whereas Compress refuses one. Any error is stored in ErrMessage
            // and gives false, and the finally block still finishes and closes the archive.
            ZipOutputStream zipFiles = null;//最终的输出流
            try
            {
                string[] fileList = Directory.GetFiles(args[0]);//获取压缩文件夹下的所有文件
                Crc32 zipCrc= new Crc32();//CRC实例对象
                zipFiles = new ZipOutputStream(System.IO.File.Create(args[1]));//创建一个压缩文件实例
                zipFiles.SetLevel(6);//level范围0到9，数值越大压缩越高
                for(int i=0;i<fileList.Length;i++)
                {
                   
                    using (FileStream fs = System.IO.File.OpenRead(fileList[i]))//文件流
                    {
                    byte[] buffer = new byte[fs.Length];//定义一个可存放文件大小的字节容器
                    fs.Read(buffer, 0, buffer.Length);//将文件当成流读入               
                    ZipEntry entry = new ZipEntry(fileList[i]);//为每一个文件创建一个实体
                    entry.DateTime = DateTime.Now;//修改过的文件创建时间                     
                    entry.Size = fs.Length;//设置实体的大小，之前读过了大小也可以使            
                    fs.Close();
                    zipCrc.Reset();
                    zipCrc.Update(buffer);
                    entry.Crc = zipCrc.Value; 
                    zipFiles.PutNextEntry(entry);//添加一个文件实体                  
                    zipFiles.Write(buffer, 0, buffer.Length);//将字节流写入文件流
                    }
                }

            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                return false;
            }
            finally
            {
                if (zipFiles != null)
                {
                    zipFiles.Finish(); //未关闭流会导致压缩中不能解压缩文件
                    zipFiles.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// 压缩文件或文件夹  
        /// </summary>    
        /// <param name="basePath"></param>  
        /// <param name="zips"></param>  
        private void _CompressFolder(string basePath, ZipOutputStream zips, string zipfolername)
        {
            // A path naming a file is added on its own. Otherwise the folder's files come first
            // and then each subfolder recursively. zipfolername stays the top path on every level,
            // so all entries are named relative to the same root. A missing path makes
            // Directory.GetFiles throw.
            if (System.IO.File.Exists(basePath))
            {
                this._AddFile(basePath, zips, zipfolername);
                return;
            }

            string[] list = Directory.GetFiles(basePath);
            foreach (string fileName in list)
            {
                this._AddFile(fileName, zips, zipfolername);
            }

            string[] list1 = Directory.GetDirectories(basePath);
            foreach (string childDir in list1)
            {
                this._CompressFolder(childDir, zips, zipfolername);
            }
        }

        //压缩文件  
        private void _AddFile(string fileName, ZipOutputStream zips, string zipfolername)
        {
            if (System.IO.File.Exists(fileName))
            {
                this._CreateZipFile(fileName, zips, zipfolername);
            }
        }

        //创建zip文件  
        private void _CreateZipFile(string FileToZip, ZipOutputStream zips, string zipfolername)
        {
            try
            {
                using (FileStream fs = new FileStream(FileToZip, FileMode.Open, FileAccess.Read))
                {

                // The entry name drops everything up to and including the last separator of
                // zipfolername. With root "D:\data\site", the file "D:\data\site\img\a.png"
                // becomes "site\img\a.png", while a root of "D:\data\site\" gives "img\a.png".
                // When the root is the file itself, only its name remains.
                string LastFile = FileToZip.Replace("/", "\\");
                string Fo = zipfolername.Replace("/", "\\");
                if (Fo.Length > 0)
                {
                    int startIndex = Fo.LastIndexOf('\\') + 1;
                    int islast = LastFile.Length - startIndex;
                    LastFile = LastFile.Substring(startIndex, islast);
                }

                //需要待压缩文件在一个与之同名的文件夹中，要不压缩后会有错乱  
                ZipEntry entry = new ZipEntry(LastFile);
                zips.PutNextEntry(entry);
                // Copies the file in 16 KB blocks until the bytes read add up to the stream's
                // length.
                int READ_BLOCK = 1024 * 16;
                byte[] readb = new byte[READ_BLOCK];
                int nRead = fs.Read(readb, 0, readb.Length);
                zips.Write(readb, 0, nRead);
                try
                {
                    while (nRead < fs.Length)
                    {
                        int nNewRead = fs.Read(readb, 0, readb.Length);
                        zips.Write(readb, 0, nNewRead);
                        nRead = nRead + nNewRead;
                    }
                }
                catch (Exception rex)
                {
                    ErrMessage = rex.Message;
                    throw rex;
                }
                fs.Close();
                }
            }
            catch (Exception ex)
            {
                // The error is printed to the console, kept in ErrMessage and thrown again, so
                // recursive Compress passes it on to its caller.
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.Source);
                Console.WriteLine(ex.StackTrace);
                ErrMessage = ex.Message;
                throw ex;
            }
        }
        /// <summary>
        /// 解压缩zip文件到指定目录
        /// </summary>
        /// <param name="zipFilePath">压缩文件及路径</param>
        /// <param name="unZipDir">解压文件存放路径</param>
        /// <returns></returns>
        public bool UnZipFile(string zipFilePath, string unZipDir)
        {
            // An empty or missing archive path sets ErrMessage and returns false. An empty
            // unZipDir becomes a folder named after the archive beside it, so "D:\z\pack.zip"
            // gives "D:\z\pack\". A trailing backslash is added and the folder is created when
            // absent.
            if (zipFilePath == string.Empty)
            {
                ErrMessage = "压缩文件不能为空！";
                return false;
            }
            if (!System.IO.File.Exists(zipFilePath))
            {
                ErrMessage = "压缩文件不存在！";
                return false;
            }
            //解压文件夹为空时默认与压缩文件同一级目录下，跟压缩文件同名的文件夹
            if (unZipDir == string.Empty)
                unZipDir = zipFilePath.Replace(Path.GetFileName(zipFilePath), Path.GetFileNameWithoutExtension(zipFilePath));
            if (!unZipDir.EndsWith("\\"))
                unZipDir += "\\";
            if (!Directory.Exists(unZipDir))
                Directory.CreateDirectory(unZipDir);

            try
            {
                string baseFullPath = Path.GetFullPath(unZipDir);
                using(ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ZipInputStream(System.IO.File.OpenRead(zipFilePath)))
                {
                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        // Each entry name is resolved against the target folder. An entry whose
                        // full path doesn't start with the target's full path, such as one
                        // climbing out through "..\", is skipped rather than written.
                        string entryFullPath = Path.GetFullPath(unZipDir + theEntry.Name);
                        if (!entryFullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                            continue;
                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        string fileName = Path.GetFileName(theEntry.Name);
                        if (directoryName.Length > 0)
                            Directory.CreateDirectory(unZipDir + directoryName);
                        if (!directoryName.EndsWith("\\"))
                            directoryName += "\\";
                        // An entry with an empty file name only stands for a folder. File entries
                        // go through File.Create, replacing any existing file, and are copied in 2
                        // KB reads until Read returns 0.
                        if (fileName != String.Empty)
                        {
                            using (FileStream streamWriter = System.IO.File.Create(unZipDir + theEntry.Name))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                        streamWriter.Write(data, 0, size);
                                    else
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                return false;
            }
            return true;
        }
    }
}

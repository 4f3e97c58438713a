/*
 * Writes a folder tree into a ZIP archive through SharpZipLib in two separate ways. The
 * four-argument CompressDirectory streams each file through a caller-sized buffer and recurses
 * through the private overload, writing an explicit entry for every subfolder. The three-argument
 * overload recurses through zip, which loads each whole file into memory, sets its size and CRC-32
 * first, and writes no folder entries. In both, entry names are paths relative to the starting
 * folder, and the public method finishes and closes the stream once recursion returns.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Checksum;
using Belrorel.Library.DataModel;

namespace Belrorel.Library.MVC.MVC.CommonMethod
{
    public class Compressed
    {
        /// <summary>
        /// 将目录压缩成 ZIP 文件。
        /// </summary>
        /// <param name="dirPath">要压缩的目录。</param>
        /// <param name="fileName">压缩后的 ZIP 文件名。</param>
        /// <param name="level">压缩级别：Level 0 - Store only to Level 9 - Compress best</param>
        /// <param name="bufferSize">缓冲区大小。</param>
        public static void CompressDirectory(string dirPath, string fileName, int level, int bufferSize)
        {
            Loggers.LogForWorkFlow.info(string.Format("Directory Path: {0}", dirPath), "ZipFile");
            Loggers.LogForWorkFlow.info(string.Format("Zip File Name: {0}", fileName), "ZipFile");
            // 路径以 DirectorySeparatorChar 结尾
            if (dirPath[dirPath.Length - 1] != Path.DirectorySeparatorChar)
            {
                // The index check above throws on an empty path, so dirPath must be non-empty.
                dirPath += Path.DirectorySeparatorChar;
            }

            // One buffer is shared by every file in the recursion. bufferSize must be positive:
            // with a zero-length buffer the first read returns 0, ending the copy loop before any
            // data is written.
            byte[] buffer = new byte[bufferSize];

            // 创建writer
            using (ZipOutputStream s = new ZipOutputStream(File.Create(fileName)))
            {
                /* 压缩级别：
                    Level 0 - Store only to Level 9 - Compress best
                    保存 - 压缩*/
                s.SetLevel(level);

                // Passing dirPath as both root and path gives top-level files bare names.
                CompressDirectory(dirPath, dirPath, s, buffer);

                s.Finish();
                s.Close();
            }
        }

        /// <summary>
        /// 将指定目录压缩到 ZIP 文件内。
        /// </summary>
        /// <param name="root">根目录。</param>
        /// <param name="path">要压缩的子目录。</param>
        /// <param name="s">压缩流对象。</param>
        /// <param name="buffer">压缩缓冲区。</param>
        private static void CompressDirectory(string root, string path, ZipOutputStream s, byte[] buffer)
        {
            // Root is normalized on each call to end in exactly one separator, so Replace below
            // strips the whole prefix; root "C:\data\" and path "C:\data\" give an empty tempDir.
            root = root.TrimEnd(new char[] { '/', Path.DirectorySeparatorChar });
            root = root + Path.DirectorySeparatorChar;

            // 获取目录下文件
            string[] fileNames = Directory.GetFiles(path);

            // 获取目录下子目录
            string[] dirNames = Directory.GetDirectories(path);

            // Replace removes every occurrence of root, not only the leading one. The remainder
            // keeps the platform's separators, and only double forward slashes are collapsed.
            string tempDir = path.Replace(root, ""); //目标目录
            if (tempDir != "")
            {
                tempDir = tempDir.Replace("//", "/") + "/";
            }

            int size;
            // 先压缩文件
            foreach (string file in fileNames)
            {
                // 创建压缩 entry
                ZipEntry entry = new ZipEntry(tempDir + Path.GetFileName(file));
                entry.DateTime = DateTime.Now;
                s.PutNextEntry(entry);

                using (FileStream fs = File.OpenRead(file))
                {
                    // Using a fixed size buffer here makes no noticeable difference for output
                    // but keeps a lid on memory usage.  
                    do
                    {
                        // The loop ends after a read returns 0, so the last Write has a count of 0
                        // and adds nothing.
                        size = fs.Read(buffer, 0, buffer.Length);
                        s.Write(buffer, 0, size);
                    }
                    while (size > 0);
                }
            }

            // 再压缩目录下的所有子目录
            foreach (string directory in dirNames)
            {
                string tempDirTemp = directory.Replace(root, "");
                // A name ending in "/" makes this a folder entry, so empty subfolders still appear
                // in the archive. It is written before the folder's own contents.
                ZipEntry entry = new ZipEntry(tempDirTemp.Replace("//", "/") + "/");
                s.PutNextEntry(entry);

                // 递归压缩子目录
                CompressDirectory(root, directory, s, buffer);
            }
        }


        /// <summary> 
        /// 压缩文件夹 
        /// </summary> 
        /// <param name="strFile">要压缩的文件夹路径</param> 
        /// <param name="strZip"> 
        /// 文件压缩路径 
        /// </param> 
        /// <param name="level"> 
        /// 压缩率 0 to 9 
        /// </param> 
        public static void CompressDirectory(String strFile, string strZip, int level)
        {
            //如果路径末尾没有\,添加\
            if (strFile[strFile.Length - 1] != Path.DirectorySeparatorChar)
                strFile += Path.DirectorySeparatorChar;

            ZipOutputStream s = new ZipOutputStream((Stream)File.Create(strZip));

            //压缩率
            s.SetLevel(level);

            // The folder path is passed twice: once as the folder to walk and once as the fixed
            // base for entry names.
            zip(strFile, s, strFile);

            s.Finish();
            s.Close();

        }
        /// <summary> 
        /// 递归压缩文件 
        /// </summary> 
        /// <param name="strFile"></param> 
        /// <param name="s"></param> 
        /// <param name="staticFile"></param> 
        private static void zip(String strFile, ZipOutputStream s, string staticFile)
        {
            //如果路径末尾没有\,添加\
            if (strFile[strFile.Length - 1] != Path.DirectorySeparatorChar)
                strFile += Path.DirectorySeparatorChar;

            //建立文件流
            Crc32 crc = new Crc32();
            String[] filenames = Directory.GetFileSystemEntries(strFile);
            foreach (string file in filenames)
            {
                //如果目标是文件夹，递归压缩该文件夹
                if (Directory.Exists(file))
                {
                    zip(file, s, staticFile);
                }
                else
                {
                    //压缩文件添加到压缩文件中
                    using (FileStream fs = File.OpenRead(file))
                    {
                        // Each file is read whole, in one call, into a buffer of its full length,
                        // so memory use grows with the largest file.
                        byte[] buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, buffer.Length);
                        // staticFile ends in a separator, so on Windows its last backslash is its
                        // final character and the name becomes the path after the base. For
                        // example, base D:\logs\ and file D:\logs\sub\a.txt give sub\a.txt. If the
                        // base has no backslash, LastIndexOf returns -1 and the full path is used.
                        String tempfile = file.Substring(staticFile.LastIndexOf("\\") +
                        1);
                        ZipEntry entry = new ZipEntry(tempfile);

                        entry.DateTime = DateTime.Now;

                        entry.Size = fs.Length;

                        fs.Close();

                        // Size and CRC are set on the entry before PutNextEntry, so they are
                        // available when the entry header is written.
                        crc.Reset();
                        crc.Update(buffer);

                        entry.Crc = crc.Value;

                        s.PutNextEntry(entry);

                        s.Write(buffer, 0, buffer.Length);
                    }

                }
            }
        }
    }
}

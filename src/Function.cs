/*
 * Two recursive file-system helpers: DeleteFolder empties a directory of every file and
 * subdirectory but keeps the directory itself, and CopyDirectory rebuilds a source tree under a
 * destination path. Each lists one level of entries and calls itself for each subdirectory, and
 * the two share no state.
 */
using System.IO;

//常用资源，文件操作类
public class Function
{
    /// <summary>
    /// 清空文件夹下所有文件
    /// </summary>
    /// <param name="dir"></param>
    public static void DeleteFolder(string dir)    //删除文件夹下所有的文件
    {
            foreach (string d in Directory.GetFileSystemEntries(dir))    //获取所有文件和子目录的路径，进行循环，找到包括的子目录和文件
            {
                if(File.Exists(d))    //判断所指的路径是否是一个文件。若该文件存在，则判断前面的是文件
                {
                    FileInfo fi=new FileInfo(d);    //创建实例，并且取得指定文件的信息
                    // A flags enum's ToString gives names such as "ReadOnly, Archive", so the
                    // substring test finds the flag. File.Delete fails on a read-only file, and
                    // setting Normal also clears every other attribute.
                    if(fi.Attributes.ToString().IndexOf("ReadOnly")!=-1)   //取得指定文件属性枚举值的字符串表示形式，判断是否包含ReadOnly，若包含则先复位属性
                        fi.Attributes=FileAttributes.Normal;    //属性复位成 普通配置，此选项有其他没有设置的属性时
                    File.Delete(d);     //执行删除操作
                }
                else     //不是一个文件，则判断是一个目录
                {
                    DirectoryInfo d1=new DirectoryInfo(d); //创建一个DirectoryInfo类的一些目录
                    // An empty subdirectory skips the recursion, because Directory.Delete without
                    // the recursive flag only removes empty folders.
                    if(d1.GetFileSystemInfos().Length!=0)         //获取该文件夹下的子文件和子目录的数量，判断数量是否大于0
                    {
                        DeleteFolder(d1.FullName);    //如果大于零，则删除子文件夹的所有文件下面递归
                    }
                    Directory.Delete(d);//删除文件夹
                }

            }

    }

    public static void CopyDirectory(string sourcePath,string destinationPath)  //拷贝目录，并且重命名     copydirectory方法
    {
        DirectoryInfo info=new DirectoryInfo(sourcePath);           //创建源文件夹路径并初始化
        Directory.CreateDirectory(destinationPath);
        foreach (FileSystemInfo fsinfo in info.GetFileSystemInfos())
        {
            string destName = Path.Combine(destinationPath, fsinfo.Name);
            if (fsinfo is FileInfo)          //判断是否为文件
            {
                // Without the overwrite flag, File.Copy throws if the destination already has a
                // file of that name.
                File.Copy(fsinfo.FullName, destName);    //复制文件
            }
            else                                      //为文件夹
            {
                Directory.CreateDirectory(destName);
                CopyDirectory(fsinfo.FullName, destName);    //创建目标文件夹并且调用方法进行递归所有文件夹
            }
            
        }
    }
}

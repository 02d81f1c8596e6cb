/*
 * Editor helper run from the component's "Go" context menu. GetFiles builds a list of names from
 * the files in one fixed hero folder, and SetFiles then copies each card .meta file named "C", a
 * listed name and a digit from 1 to 5 into a fixed output folder. The order in Go matters, because
 * SetFiles reads the list that GetFiles fills.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Test : MonoBehaviour
{
    private List<string> _fileList;

    ///获取文件列表
    private void GetFiles()
    {
        // The list is rebuilt on every run, so names from an earlier run do not carry over.
        _fileList = new List<string>();
        string[] _file = Directory.GetFiles(@"E:\Treasure\Assets\FIGHT\_HerosNew");

        foreach (string str in _file)
        {
            // Splitting on the folder prefix and ".meta" with RemoveEmptyEntries leaves the bare
            // name. For example, "<folder>\H01.prefab.meta" gives "H01.prefab", and an asset and
            // its .meta file both give the same name.
            string[] strs = str.Split(new string[] { @"E:\Treasure\Assets\FIGHT\_HerosNew\", ".meta" }, System.StringSplitOptions.RemoveEmptyEntries);
            _fileList.Add(strs[0]);
        }
        // Prints how many names were collected, duplicates included.
        print(_fileList.Count);
    }

    private void SetFiles()
    {
        // Only files ending in .jpg.meta are candidates.
        string[] _file = Directory.GetFiles(@"E:\Treasure\Assets\_Resource\OtherResource\Card", "*.jpg.meta");
        foreach (string str in _file)
        {
            // Each card file is compared with up to five built paths for every listed name, by
            // exact, case-sensitive string equality. A name "H01" matches only a card file named
            // "CH01" followed by a digit from 1 to 5 and ".jpg.meta".
            foreach (string st in _fileList)
            {
                string path1 = @"E:\Treasure\Assets\_Resource\OtherResource\Card\C" + st + "1.jpg.meta";
                string path2 = @"E:\Treasure\Assets\_Resource\OtherResource\Card\C" + st + "2.jpg.meta";
                string path3 = @"E:\Treasure\Assets\_Resource\OtherResource\Card\C" + st + "3.jpg.meta";
                string path4 = @"E:\Treasure\Assets\_Resource\OtherResource\Card\C" + st + "4.jpg.meta";
                string path5 = @"E:\Treasure\Assets\_Resource\OtherResource\Card\C" + st + "5.jpg.meta";
                if (str == path1)
                {
                    // If the output folder is missing, the copy is silently skipped.
                    if (Directory.Exists(@"C:\Users\Galneto\Desktop\cardnew65\"))
                    {
                        // File.Copy without overwrite throws IOException if the target already
                        // exists, for example on a second run or when a name is listed twice.
                        File.Copy(str, @"C:\Users\Galneto\Desktop\cardnew65\C" + st + "1.jpg.meta");
                        print(@"C:\Users\Galneto\Desktop\cardnew65\C" + st + "1.jpg.meta");
                    }
                }
                else if (str == path2)
                {
                    if (Directory.Exists(@"C:\Users\Galneto\Desktop\cardnew65\"))
                    {
                        File.Copy(str, @"C:\Users\Galneto\Desktop\cardnew65\C" + st + "2.jpg.meta");
                        print(@"C:\Users\Galneto\Desktop\cardnew65\C" + st + "2.jpg.meta");
                    }
                }
                else if (str == path3)
                {
                    if (Directory.Exists(@"C:\Users\Galneto\Desktop\cardnew65\"))
                    {
                        File.Copy(str, @"C:\Users\Galneto\Desktop\cardnew65\C" + st + "3.jpg.meta");
                        print(@"C:\Users\Galneto\Desktop\cardnew65\C" + st + "3.jpg.meta");
                    }
                }
                else if (str == path4)
                {
                    if (Directory.Exists(@"C:\Users\Galneto\Desktop\cardnew65\"))
                    {
                        File.Copy(str, @"C:\Users\Galneto\Desktop\cardnew65\C" + st + "4.jpg.meta");
                        print(@"C:\Users\Galneto\Desktop\cardnew65\C" + st + "4.jpg.meta");
                    }
                }
                else if (str == path5)
                {
                    if (Directory.Exists(@"C:\Users\Galneto\Desktop\cardnew65\"))
                    {
                        File.Copy(str, @"C:\Users\Galneto\Desktop\cardnew65\C" + st + "5.jpg.meta");
                        print(@"C:\Users\Galneto\Desktop\cardnew65\C" + st + "5.jpg.meta");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds "Go" to the component's context menu in the Unity inspector.
    /// </summary>
    [UnityEngine.ContextMenu("Go")]
    void Go()
    {
        GetFiles();
        SetFiles();
    }
}

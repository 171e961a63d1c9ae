/*
 * Tests Utils helpers that do not touch the settings file: IsDemoMode rejects missing, empty and
 * wrong keys, and getImageList is checked for filtering and all four sort rules on a temporary
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using PDFapp;
using Xunit;

public class UtilsTests
{
    [Fact]
    public void IsDemoMode_WithoutValidKey()
    {
        Assert.True(Utils.IsDemoMode(null));
        Assert.True(Utils.IsDemoMode(""));
        Assert.True(Utils.IsDemoMode("wrong-key"));
    }

    [Fact]
    public void GetImageList_ListsJpgAndPngInEachOrder()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        // Write times are one hour apart in array order, so oldest to newest is b.png, c.jpg,
        // a.jpg, d.txt.
        DateTime time = new DateTime(2020, 1, 1);
        string[] names = { "b.png", "c.jpg", "a.jpg", "d.txt" };
        for (int i = 0; i < names.Length; i++)
        {
            string path = Path.Combine(dir, names[i]);
            File.WriteAllText(path, "");
            File.SetLastWriteTime(path, time.AddHours(i));
        }
        try
        {
            // The sort rule is passed as the string form of the integer constant.
            Func<int, string> list = rule => string.Join(",", Utils.getImageList(dir, rule.ToString()).Select(f => f.Name));
            // d.txt never appears, so only jpg and png files are listed.
            Assert.Equal("a.jpg,b.png,c.jpg", list(Utils.SORT_FILENAME_ASC));
            Assert.Equal("c.jpg,b.png,a.jpg", list(Utils.SORT_FILENAME_DESC));
            Assert.Equal("b.png,c.jpg,a.jpg", list(Utils.SORT_DATETIME_ASC));
            Assert.Equal("a.jpg,c.jpg,b.png", list(Utils.SORT_DATETIME_DESC));
            // A missing folder yields null rather than an empty list.
            Assert.Null(Utils.getImageList(Path.Combine(dir, "missing"), "0"));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}

/*
 * Runs Program.Main end to end against the real settings file and temporary PDFs. The constructor
 * and Dispose both delete the settings file, so each test starts from default settings unless it
 * saves its own. MakePdf supplies plain input files, and PasswordSettings gives a renamed-save,
 * two-password, 128-bit base that each test adjusts before saving. OpenWithEditPassword opens
 * results with the edit password so their permissions and crypto mode can be read.
 */
using System;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PDFapp;
using Xunit;

// 設定ファイルを読み書きするテストはすべてこのクラスに置く(並列実行を避けるため)
public class ProgramTests : IDisposable
{
    /// <summary>
    /// Deleting this file makes Utils.readFileSettings return defaults, as the first-run test
    /// asserts.
    /// </summary>
    static readonly string SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LockLockPDFPro.xml");
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own random folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public ProgramTests()
    {
        Directory.CreateDirectory(dir);
        File.Delete(SettingsPath);
    }

    public void Dispose()
    {
        File.Delete(SettingsPath);
        // Deletes recursively, so subfolders such as "out" are removed too.
        Directory.Delete(dir, true);
    }

    // 1ページのPDFを作る
    string MakePdf(string name)
    {
        string path = Path.Combine(dir, name);
        using (FileStream fs = new FileStream(path, FileMode.Create))
        {
            Document document = new Document();
            PdfWriter.GetInstance(document, fs);
            document.Open();
            document.Add(new Paragraph("LockLockPDF"));
            document.Close();
        }
        return path;
    }

    // パスワード付きの設定を作る(保存は各テストで行う)
    static FileSettings PasswordSettings()
    {
        FileSettings fileSettings = new FileSettings();
        fileSettings.別名で保存 = "y";
        fileSettings.別名付加文字列_前 = "protected_";
        fileSettings.パスワードを設定する = "y";
        fileSettings.閲覧パスワード = "open";
        fileSettings.編集パスワード = "edit";
        fileSettings._128bit暗号化1 = "y";
        return fileSettings;
    }

    static PdfReader OpenWithEditPassword(string path)
    {
        // "edit" matches the edit password set in PasswordSettings.
        return new PdfReader(path, Encoding.ASCII.GetBytes("edit"));
    }

    [Fact]
    public void Main_LocksFirstFileWithPasswordsAndRestrictions_DemoModeSkipsSecond()
    {
        string first = MakePdf("first.pdf");
        string second = MakePdf("second.pdf");
        FileSettings fileSettings = PasswordSettings();
        fileSettings.印刷を制限する = "y";
        Utils.saveFileSettings(fileSettings);

        // No license key is set, so demo mode applies and only the first path is locked.
        Program.Main(new[] { first, second });

        string locked = Path.Combine(dir, "protected_first.pdf");
        Assert.True(Utils.IsReadPassword(locked));
        PdfReader reader = OpenWithEditPassword(locked);
        // The print bit is cleared while the copy bit below stays set, showing that only the
        // requested bit was removed.
        Assert.Equal(0, reader.Permissions & PdfWriter.AllowPrinting);
        Assert.Equal(PdfWriter.AllowCopy, reader.Permissions & PdfWriter.AllowCopy);
        Assert.Equal(PdfWriter.STANDARD_ENCRYPTION_128, reader.GetCryptoMode());
        Assert.False(File.Exists(Path.Combine(dir, "protected_second.pdf")));
        Assert.False(Utils.IsReadPassword(second));
    }

    [Fact]
    public void Main_WritesNothingForAlreadyLockedPdf()
    {
        string path = Path.Combine(dir, "locked.pdf");
        using (FileStream fs = new FileStream(path, FileMode.Create))
        {
            // Has an open password, so Main should skip it. This first Main call runs on default
            // settings.
            PdfEncryptor.Encrypt(new PdfReader(MakePdf("plain.pdf")), fs, true, "open", "edit", 0);
        }

        Program.Main(new[] { path });

        // Only plain.pdf and locked.pdf remain, which shows no renamed copy was written.
        Assert.Equal(2, Directory.GetFiles(dir).Length);

        // 編集パスワードだけのPDFは上書きに失敗しても元のまま残る
        path = Path.Combine(dir, "editonly.pdf");
        using (FileStream fs = new FileStream(path, FileMode.Create))
        {
            // With no open password, IsReadPassword does not stop this file, so it reaches
            // lockPdf.
            PdfEncryptor.Encrypt(new PdfReader(MakePdf("plain2.pdf")), fs, true, null, "edit", 0);
        }
        byte[] original = File.ReadAllBytes(path);
        FileSettings fileSettings = PasswordSettings();
        fileSettings.上書き = "y";
        Utils.saveFileSettings(fileSettings);
        Assert.ThrowsAny<Exception>(() => Program.Main(new[] { path }));
        // lockPdf only writes after encryption succeeds, so the throw leaves the bytes as they
        // were.
        Assert.Equal(original, File.ReadAllBytes(path));
    }

    [Fact]
    public void Main_SavePlaceAndStrength()
    {
        // 上書き、40bit
        string path = MakePdf("doc.pdf");
        FileSettings fileSettings = PasswordSettings();
        fileSettings.上書き = "y";
        // An empty string is not "y", so 40-bit encryption is expected.
        fileSettings._128bit暗号化1 = "";
        Utils.saveFileSettings(fileSettings);
        Program.Main(new[] { path });
        Assert.True(Utils.IsReadPassword(path));
        Assert.Equal(PdfWriter.STANDARD_ENCRYPTION_40, OpenWithEditPassword(path).GetCryptoMode());
        // Overwrite saves over the source, so no second file is created.
        Assert.Single(Directory.GetFiles(dir));

        // 別フォルダに保存
        string other = Path.Combine(dir, "out");
        Directory.CreateDirectory(other);
        path = MakePdf("report.pdf");
        fileSettings = PasswordSettings();
        fileSettings.別フォルダに保存 = "y";
        fileSettings.保存フォルダ = other;
        Utils.saveFileSettings(fileSettings);
        Program.Main(new[] { path });
        Assert.True(Utils.IsReadPassword(Path.Combine(other, "report.pdf")));
        // Saving to another folder leaves the source file unencrypted.
        Assert.False(Utils.IsReadPassword(path));
    }

    [Fact]
    public void ConcatFilepath_AddsPrefixAndSuffixInSameFolder()
    {
        string path = Path.Combine(dir, "Doc.PDF");
        // The prefix goes before the name, the suffix goes before the extension, and ".PDF" comes
        // back as ".pdf".
        Assert.Equal(Path.Combine(dir, "pre_Doc_post.pdf"), Utils.concatFilepath(path, "pre_", "_post"));
    }

    [Fact]
    public void FirstRun_KeepsDefaults_AndSavedFilePathInitializes()
    {
        Assert.False(Utils.IsInitialized());
        FileSettings fileSettings = Utils.readFileSettings();
        Assert.Equal("y", fileSettings.別名で保存);
        Assert.Equal("protected_", fileSettings.別名付加文字列_前);
        Assert.Equal("y", fileSettings._128bit暗号化1);

        // Saving with FilePath set is what makes IsInitialized return true.
        fileSettings.FilePath = dir;
        Utils.saveFileSettings(fileSettings);
        Assert.True(Utils.IsInitialized());
    }
}

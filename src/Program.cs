/*
 * Locks PDF files passed on the command line using the stored settings. Main reads the settings
 * once, sends each path through the demo-mode and already-locked checks, hands the remaining paths
 * to lockPdf, and then saves the settings back. lockPdf works out the target path and passwords,
 * turns the restriction switches into a permission mask, and writes the encrypted copy.
 */
using System;
using System.IO;
using iTextSharp.text.pdf;

namespace PDFapp
{
    static class Program
    {
        // ドロップされたPDFファイルを設定に従ってロックする
        [STAThread]
        internal static void Main(string[] args)
        {
            FileSettings fileSettings = Utils.readFileSettings();
            for (int i = 0; i < args.Length; i++)
            {
                string path = args[i];
                // The demo check comes first and only applies from index 1, so the first file is
                // always attempted. For example, with three paths in demo mode, index 0 is locked
                // and indexes 1 and 2 are logged and skipped.
                if (i > 0 && Utils.IsDemoMode(fileSettings.LicenseKey))
                {
                    Utils.Log("デモモードでは1回に1ファイルのみロックできます: " + path);
                }
                else if (Utils.IsReadPassword(path))
                {
                    Utils.Log("既にパスワードロックされています: " + path);
                }
                else
                {
                    lockPdf(path, fileSettings);
                }
            }
            // This is reached only if no lockPdf call threw, since exceptions are not caught here.
            Utils.saveFileSettings(fileSettings);
        }

        // PDFにパスワードと制限を設定して保存する
        static void lockPdf(string path, FileSettings fileSettings)
        {
            string savePath;
            // Overwrite is checked before the other-folder option, so it wins when both are "y";
            // every other switch in this method is compared to "y" the same way.
            if (fileSettings.上書き.Equals("y"))
            {
                savePath = path;
            }
            else if (fileSettings.別フォルダに保存.Equals("y"))
            {
                savePath = Path.Combine(fileSettings.保存フォルダ, Path.GetFileName(path));
            }
            else
            {
                // The tests show "Doc.PDF" with "pre_" and "_post" becoming "pre_Doc_post.pdf" in
                // the same folder.
                savePath = Utils.concatFilepath(path, fileSettings.別名付加文字列_前, fileSettings.別名付加文字列_後);
            }

            // When passwords are off, both stay null and are passed to Encrypt as null.
            string 閲覧パスワード = null;
            string 編集パスワード = null;
            if (fileSettings.パスワードを設定する.Equals("y"))
            {
                閲覧パスワード = fileSettings.閲覧パスワード;
                編集パスワード = fileSettings.編集パスワード;
            }

            // Starts from all seven allow flags, and each switch set to "y" clears exactly one
            // bit. Restricting only printing leaves the other six allowed.
            int permissions = PdfWriter.AllowPrinting | PdfWriter.AllowModifyContents | PdfWriter.AllowCopy
                | PdfWriter.AllowModifyAnnotations | PdfWriter.AllowFillIn | PdfWriter.AllowScreenReaders | PdfWriter.AllowAssembly;
            if (fileSettings.印刷を制限する.Equals("y"))
            {
                permissions &= ~PdfWriter.AllowPrinting;
            }
            if (fileSettings.文書の変更を制限する.Equals("y"))
            {
                permissions &= ~PdfWriter.AllowModifyContents;
            }
            if (fileSettings.内容のコピーと抽出を制限する.Equals("y"))
            {
                permissions &= ~PdfWriter.AllowCopy;
            }
            if (fileSettings.注釈を制限する.Equals("y"))
            {
                permissions &= ~PdfWriter.AllowModifyAnnotations;
            }
            if (fileSettings.フォームフィールドの入力と署名を制限する.Equals("y"))
            {
                permissions &= ~PdfWriter.AllowFillIn;
            }
            if (fileSettings.アクセシビリティのための内容の抽出を制限する.Equals("y"))
            {
                permissions &= ~PdfWriter.AllowScreenReaders;
            }
            if (fileSettings.文書アセンブリを制限する.Equals("y"))
            {
                permissions &= ~PdfWriter.AllowAssembly;
            }

            // 上書きできるよう元ファイルを先に読み切る
            PdfReader pdfReader = new PdfReader(File.ReadAllBytes(path));
            // 暗号化に成功してから保存先に書く
            MemoryStream ms = new MemoryStream();
            // Any value other than "y" makes the third argument false; the tests expect 40-bit
            // encryption in that case.
            PdfEncryptor.Encrypt(pdfReader, ms, fileSettings._128bit暗号化1.Equals("y"), 閲覧パスワード, 編集パスワード, permissions);
            File.WriteAllBytes(savePath, ms.ToArray());
            Utils.Log("保存しました: " + savePath);
        }
    }
}

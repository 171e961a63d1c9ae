/*
 * Provides static helpers that check a license key, detect password-locked PDFs through
 * iTextSharp, build output paths and list image files. readFileSettings and saveFileSettings share
 * one fixed path, LockLockPDFPro.xml in the Personal folder, and a read with no file present
 * writes defaults there first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using iTextSharp;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;
using iTextSharp.text.pdf;


namespace PDFapp
{
    class Utils
    {
        /// <summary>
        /// getImageList accepts these codes after running int.Parse on sortRuleStr. A value outside
        /// 0 to 3 matches no branch, so the files come back in the order collected, with all jpg
        /// files before all png files.
        /// </summary>
        public const int SORT_FILENAME_ASC = 0;
        public const int SORT_FILENAME_DESC = 1;
        public const int SORT_DATETIME_ASC = 2;
        public const int SORT_DATETIME_DESC = 3;
        public const int SORT_RANDOM = 4;

        // ライセンスキーの正当性検査
        public static bool IsDemoMode(string ライセンスキー){
            // The key is encoded as ASCII, hashed with MD5 and turned into uppercase hex by
            // ByteArrayToString. Only an exact, case-sensitive match with the fixed string returns
            // false, and a null or empty key returns true without hashing.
            if(ライセンスキー==null || ライセンスキー.Equals("")){
                return true;
            }
            byte[] srcBytes = System.Text.Encoding.ASCII.GetBytes(ライセンスキー);
            MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();
            byte[] dstBytes = md5CSP.ComputeHash(srcBytes);
            if(ByteArrayToString(dstBytes).Equals("6595825C94388F16E947CF4F5F896770")){
                return false;
            }else{
                return true;
            }
        }

        // 開こうとしているPDFがパスワードロックされているか調査
        public static bool IsReadPassword(string filepath)
        {
            try
            {
                // Only BadPasswordException is caught and mapped to true; any other failure from
                // opening the file, such as a missing path, propagates to the caller.
                PdfReader pdfReader = new PdfReader(filepath);
            }
            catch (BadPasswordException)
            {
                return true;
            }
            return false;

        }

        // セーブする際のファイル名に前方及び後方連結文字列を挿入した文字列といて返す。
        public static string concatFilepath(string filepath, string 前, string 後)
        {
            // ファイルの抽出
            int foldEnd = filepath.LastIndexOf(Path.DirectorySeparatorChar);
            // Example: for "C:\docs\a.PDF" with 前 "protected_" and 後 "_x", foldEnd points at the
            // last backslash and filename becomes "a.PDF". The extension is then cut
            // case-insensitively, giving "C:\docs\protected_a_x.pdf" with a lowercase extension.
            // With no separator, foldEnd is -1 and the whole string is the file name.
            string filename = filepath.Substring(foldEnd + 1);
            int lastIndex = filename.LastIndexOf(".pdf", StringComparison.OrdinalIgnoreCase);
            // The name must contain ".pdf" in some letter case; otherwise lastIndex is -1 and
            // Substring throws ArgumentOutOfRangeException.
            filename = filename.Substring(0, lastIndex);
            //前後連結結果を作成
            filename = 前 + filename + 後 + ".pdf";
            Log(filepath.Substring(0, foldEnd + 1) + filename);
            return filepath.Substring(0, foldEnd + 1) + filename;
        }

        // 設定ファイルのファイルパスが設定済みか調べる。
        public static bool IsInitialized()
        {
            // Reading creates the settings file with defaults when it does not exist, so this
            // check has that side effect too.
            FileSettings fileSettings = Utils.readFileSettings();
            return !fileSettings.FilePath.Equals("");
        }

        public static FileSettings readFileSettings() 
        {
            FileSettings fileSettings = null;
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "LockLockPDFPro.xml";
            if (System.IO.File.Exists(path))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(FileSettings));
                FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open);
                fileSettings = (FileSettings)serializer.Deserialize(fs);
                fs.Close();

            }
            else
            {
                fileSettings = new FileSettings();
                fileSettings.別名で保存 = "y";
                fileSettings.別名付加文字列_前 = "protected_";
                fileSettings._128bit暗号化1 = "y";
                Utils.saveFileSettings(fileSettings);
            }
            return fileSettings;
        }

        public static void saveFileSettings(FileSettings fileSettings) 
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "LockLockPDFPro.xml";
            XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(FileSettings));
            // FileMode.Create replaces any existing file, so every save rewrites the whole
            // document.
            FileStream fs = new FileStream(path, FileMode.Create);
            serializer.Serialize(fs, fileSettings);
            fs.Close();
        }

        //指定したフォルダ下のjpeg及びpngファイルのリストを返す
        public static FileInfo[] getImageList(string フォルダパス, string sortRuleStr)
        {
            if (System.IO.Directory.Exists(フォルダパス))
            {
                System.IO.DirectoryInfo target = new System.IO.DirectoryInfo(フォルダパス);


                FileInfo[] jpgfileInfos = target.GetFiles("*.jpg");
                FileInfo[] pngfileInfos = target.GetFiles("*.png");

                FileInfo[] bothTypefileInfos = 
                    new FileInfo[jpgfileInfos.Length + pngfileInfos.Length];

                jpgfileInfos.CopyTo(bothTypefileInfos, 0);
                pngfileInfos.CopyTo(bothTypefileInfos, jpgfileInfos.Length);

                int sortRule = int.Parse(sortRuleStr);
                // ファイル名昇順
                if (sortRule == SORT_FILENAME_ASC)
                {
                    Array.Sort(bothTypefileInfos, delegate(FileInfo x, FileInfo y)
                    {
                        return x.Name.CompareTo(y.Name);
                    });
                }
                // ファイル名降順
                else if (sortRule == SORT_FILENAME_DESC)
                {
                    Array.Sort(bothTypefileInfos, delegate(FileInfo x, FileInfo y)
                    {
                        return y.Name.CompareTo(x.Name);
                    });
                }                
                // 日付昇順
                else if (sortRule == SORT_DATETIME_ASC)
                {
                    Array.Sort(bothTypefileInfos, delegate(FileInfo x, FileInfo y)
                    {
                        return x.LastWriteTime.CompareTo(y.LastWriteTime);
                    });
                }
                // 日付降順
                else if (sortRule == SORT_DATETIME_DESC)
                {
                    Array.Sort(bothTypefileInfos, delegate(FileInfo x, FileInfo y)
                    {
                        return y.LastWriteTime.CompareTo(x.LastWriteTime);
                    });
                }
                return bothTypefileInfos;
            }
            else 
            {
                // Callers must check for null here. An existing but empty folder is different: it
                // returns an empty array.
                return null;
            }            
        }

        // トレースにログを吐き出す
        public static void Log(string text) 
        {
            System.Diagnostics.Trace.WriteLine(text);
        }

        // Hash値を16進文字列に起こす
        public static string ByteArrayToString(byte[] arrInput)
        {
            int i;
            StringBuilder sOutput = new StringBuilder(arrInput.Length);
            for (i = 0; i < arrInput.Length; i++)
            {
                // "X2" gives two uppercase hex digits per byte, padded with zero, so 0x0A becomes
                // "0A" and a 16-byte MD5 hash becomes 32 characters.
                sOutput.Append(arrInput[i].ToString("X2"));
            }
            return sOutput.ToString();
        }
    }
}

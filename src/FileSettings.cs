/*
 * Holds one set of application settings as string properties, each a plain get/set over a private
 * field, so that XmlSerializer can write the object to XML and rebuild it. The constructor sets
 * the starting values, and Utils.readFileSettings and Utils.saveFileSettings move the whole object
 * to and from a file in the user's Personal folder. No property validates or converts its value:
 * flags such as 別名で保存 or _128bit暗号化1 are stored as text, and the defaults written by
 * readFileSettings use "y".
 */
using System.Xml.Serialization;

namespace PDFapp
{
    /// <summary>
    /// XmlSerializer needs this class to be public with a public parameterless constructor. It maps
    /// each public read/write property to an XML element of the same name, so renaming a property
    /// stops values already saved under the old name from loading.
    /// </summary>
    public class FileSettings
    {
        private string _filePath;
        private string _readMethodIndex;
        /// <summary>
        /// _licenseKey is the one field the constructor leaves unset, so a new instance has a null
        /// LicenseKey. Utils.IsDemoMode treats a null key the same as an empty one.
        /// </summary>
        private string _licenseKey;
        private string _上書き;
        private string _別名で保存;
        private string _別フォルダに保存;
        private string _別名付加文字列_前;
        private string _別名付加文字列_後;
        private string _保存フォルダ;
        private string _パスワードを設定する;
        private string _閲覧パスワード;
        private string _編集パスワード;
        private string _40bit暗号化;
        private string _128bit暗号化;
        private string _印刷を制限する;
        private string _文書の変更を制限する;
        private string _内容のコピーと抽出を制限する;
        private string _注釈を制限する;
        private string _フォームフィールドの入力と署名を制限する;
        private string _アクセシビリティのための内容の抽出を制限する;
        private string _文書アセンブリを制限する;

        /// <summary>
        /// XmlSerializer calls this constructor before it reads the file, so any element missing
        /// from the XML keeps the value set here: an empty string, or "0" for ReadMethodIndex.
        /// </summary>
        public FileSettings()
        {
            this._filePath = "";
            this._readMethodIndex = "0";
            this._上書き = "";
            this._別名で保存 = "";
            this._別フォルダに保存 = "";
            this._別名付加文字列_前 = "";
            this._別名付加文字列_後 = "";
            this._保存フォルダ = "";
            this._パスワードを設定する = "";
            this._閲覧パスワード = "";
            this._編集パスワード = "";
            this._40bit暗号化 = "";
            this._128bit暗号化 = "";
            this._印刷を制限する = "";
            this._文書の変更を制限する = "";
            this._内容のコピーと抽出を制限する = "";
            this._注釈を制限する = "";
            this._フォームフィールドの入力と署名を制限する = "";
            this._アクセシビリティのための内容の抽出を制限する = "";
            this._文書アセンブリを制限する = "";
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public string ReadMethodIndex
        {
            get { return _readMethodIndex; }
            set { _readMethodIndex = value; }
        }
        
        public string LicenseKey
        {
            get { return _licenseKey; }
            set { _licenseKey = value; }
        }

        public string 上書き
        {
            get { return _上書き; }
            set { _上書き = value; }
        }

        public string 別名で保存
        {
            get { return _別名で保存; }
            set { _別名で保存 = value; }
        }

        public string 別フォルダに保存
        {
            get { return _別フォルダに保存; }
            set { _別フォルダに保存 = value; }
        }

        public string 別名付加文字列_前
        {
            get { return _別名付加文字列_前; }
            set { _別名付加文字列_前 = value; }
        }

        public string 別名付加文字列_後
        {
            get { return _別名付加文字列_後; }
            set { _別名付加文字列_後 = value; }
        }

        public string 保存フォルダ
        {
            get { return _保存フォルダ; }
            set { _保存フォルダ = value; }
        }

        public string パスワードを設定する
        {
            get { return _パスワードを設定する; }
            set { _パスワードを設定する = value; }
        }
        
        public string 閲覧パスワード
        {
            get { return _閲覧パスワード; }
            set { _閲覧パスワード = value; }
        }

        public string 編集パスワード
        {
            get { return _編集パスワード; }
            set { _編集パスワード = value; }
        }

        /// <summary>
        /// The public names _40bit暗号化1 and _128bit暗号化1 differ from their backing fields by the
        /// trailing 1, and these public names are the element names that appear in the saved XML.
        /// </summary>
        public string _40bit暗号化1
        {
            get { return _40bit暗号化; }
            set { _40bit暗号化 = value; }
        }

        public string _128bit暗号化1
        {
            get { return _128bit暗号化; }
            set { _128bit暗号化 = value; }
        }

        public string 印刷を制限する
        {
            get { return _印刷を制限する; }
            set { _印刷を制限する = value; }
        }

        public string 文書の変更を制限する
        {
            get { return _文書の変更を制限する; }
            set { _文書の変更を制限する = value; }
        }

        public string 内容のコピーと抽出を制限する
        {
            get { return _内容のコピーと抽出を制限する; }
            set { _内容のコピーと抽出を制限する = value; }
        }

        public string 注釈を制限する
        {
            get { return _注釈を制限する; }
            set { _注釈を制限する = value; }
        }

        public string フォームフィールドの入力と署名を制限する
        {
            get { return _フォームフィールドの入力と署名を制限する; }
            set { _フォームフィールドの入力と署名を制限する = value; }
        }

        public string アクセシビリティのための内容の抽出を制限する
        {
            get { return _アクセシビリティのための内容の抽出を制限する; }
            set { _アクセシビリティのための内容の抽出を制限する = value; }
        }

        public string 文書アセンブリを制限する
        {
            get { return _文書アセンブリを制限する; }
            set { _文書アセンブリを制限する = value; }
        }

    }
}

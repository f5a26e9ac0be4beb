/*
 * Turns a serializable object into an encrypted file and back. Save runs BinaryFormatter, encrypts
 * the bytes with AES and writes the file; Load reads the file, decrypts it and deserializes
 * through a binder that admits only the known save classes. Each owner creates its own instance
 * and calls SetPath before Save or Load. The cipher sits in a static field that every constructor
 * rebuilds from the same password and salt, so all instances encrypt and decrypt alike.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveUty
{
    // パスワード
    private const string _password = "PLACEHOLDER_PASSWORD";
    //salt値 ( 初期化ベクトル )
    private const string _salt = "PLACEHOLDER_SALT";

    /* パス */
    private string filePath;

    /* 暗号化処理 */
    private static RijndaelManaged _rijndael;

    /* 読込を許可する型だけ通す */
    private sealed class SaveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only these three save classes may be built from file data; any other type name throws.
            if (typeName == typeof(SaveManager1.SaveData).FullName) return typeof(SaveManager1.SaveData);
            if (typeName == typeof(svmArm.SaveData).FullName) return typeof(svmArm.SaveData);
            if (typeName == typeof(svmJsk.SaveData).FullName) return typeof(svmJsk.SaveData);
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }

    /* コンストラクタ(クラス生成時に最初に一回だけ実行される) */
    public SaveUty()
    {
        _rijndael = new RijndaelManaged();
        _rijndael.KeySize = 128;
        _rijndael.BlockSize = 128;
        byte[] saltBytes = Encoding.UTF8.GetBytes(_salt);
        // PBKDF2 with 1000 iterations stretches the password. The first 16 bytes taken become the
        // key and the next 16 the IV, because KeySize and BlockSize of 128 bits each divide by 8
        // to give 16.
        Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes(_password, saltBytes);
        derivedBytes.IterationCount = 1000;
        _rijndael.Key = derivedBytes.GetBytes(_rijndael.KeySize / 8);
        _rijndael.IV = derivedBytes.GetBytes(_rijndael.BlockSize / 8);
    }

    ////////////////////////////////////////
    /* Pathをセットする */
    public void SetPath(string strPath)
    {
        filePath = strPath;
    }

    ////////////////////////////////////////////
    /* ファイルセーブ */
    public void Save(object svData)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            /* バイナリ化 */
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, svData);
            byte[] bytes = ms.ToArray();
            /* Rijndaelにて暗号化する */
            bytes = AESlize(bytes);
            /* 暗号化したバイナリのファイル化 */
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                // FileMode.Create truncates an existing file, so each save replaces the previous
                // contents entirely.
                fs.Write(bytes, 0, bytes.Length);
            }
        }
    }

    /* ファイルロード */
    public bool Load(ref object svData)
    {
        // Returns false without touching svData when the file is absent. A file that fails to
        // decrypt or deserialize throws out of Load instead of returning false.
        bool exist = File.Exists(filePath);
        if (exist)
        {
            /* ファイルを読み込む（暗号化している状態）*/
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (var ms = new MemoryStream())
                {
                    byte[] buffer = new byte[4096];
                    int size;
                    // Copies in 4096-byte chunks until Read returns 0 at the end of the file.
                    while ((size = fs.Read(buffer, 0, 4096)) > 0)
                    {
                        ms.Write(buffer, 0, size);
                    }
                    /* 元に戻す */
                    using (var ms2 = new MemoryStream(DeAESlize(ms.ToArray()))) {
                        BinaryFormatter bf = new BinaryFormatter();
                        // The binder must be set before Deserialize for type names in the data to
                        // pass through SaveBinder.
                        bf.Binder = new SaveBinder();
                        svData = bf.Deserialize(ms2);
                    }
                };
            }
        }
        return exist;
    }

    /* 暗号化 */
    private static byte[] AESlize(byte[] data)
    {
        ICryptoTransform enc = _rijndael.CreateEncryptor();    //暗号処理
        // The default CBC mode with PKCS7 padding rounds the output up to whole 16-byte blocks:
        // 100 serialized bytes become 112, and an exact multiple of 16 gains one extra block.
        byte[] str1 = enc.TransformFinalBlock(data, 0, data.Length);    //暗号化処理
        enc.Dispose();

        return str1;
    }

    /* 元に戻す */
    private static byte[] DeAESlize(byte[] data)
    {
        ICryptoTransform dec = _rijndael.CreateDecryptor();    //暗号解除
        byte[] str1 = dec.TransformFinalBlock(data, 0, data.Length);    //元に戻す
        dec.Dispose();

        return str1;
    }
}

/*
 * Provides three separate ways to scramble data. RSAEncrypt turns any object's string form into
 * URL-escaped Base64 RSA ciphertext, using a public key taken from game data. DoCrypt and UnCrypt
 * apply a reversible per-byte XOR-and-rotate keyed by a password string. InitPassFun builds chains
 * of integer arithmetic that GetEncryptInt and GetDecryptInt then run. For the integer path,
 * InitPassFun must be called first for the direction in use; until then the matching event is null
 * and values pass through unchanged. The arithmetic delegates all read and write the shared field
 * sum, which the Get methods seed and then return.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class EncryptModel
{
    private static EncryptModel instance;

    /// <summary>
    /// Running value for the integer chains; every delegate built by InitPassFun reads and
    /// overwrites it, so it holds a result only between seeding in a Get method and its return.
    /// </summary>
    private int sum;

    private static Compute bl;
    private static byte[] keyData = null;

    /// <summary>
    /// Sample of the format InitPassFun parses: comma-separated steps, each an operator and an
    /// integer joined by '|'. Applied to 5 it gives 5*1+2+2+3+4 = 16.
    /// </summary>
    public string samplePassStr = "*|1,+|2,+|2,+|3,+|4";



    public event Compute encryptEvents;
    public event Compute decryptEvents;
    public event Compute computeEvents;

    public delegate void Compute();


    public EncryptModel()
    {

    }

    /// <summary>
    /// Creates the shared object on first read and returns that same object afterward.
    /// </summary>
    public static EncryptModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EncryptModel();
            }
            return instance;
        }
    }
    /// <summary>
    /// RSA 加密
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string RSAEncrypt(object obj)
    {
        // The object's ToString text is what gets encrypted; a null obj throws here.
        string value = obj.ToString();

        //实例化RSA对象
        int maxBlockSize = 245;

        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
        // The public key comes from game data as an RSA XML key string, loaded before any block is
        // encrypted.
        rsa.FromXmlString(FightGameData.Instance.mGameData.pubKey);

        byte[] encryptedData;
        byte[] valueBytes = Encoding.UTF8.GetBytes(value);

        // The UTF-8 bytes are encrypted in chunks of at most maxBlockSize bytes, each into its own
        // RSA block, and the blocks are concatenated; empty input produces no blocks.
        int inputLen = valueBytes.Length;
        int offSet = 0;
        byte[] cache;
        int i = 0;
        MemoryStream ms = new MemoryStream();

        //对数据分段 加密，并存储到内存流中
        while (inputLen - offSet > 0)
        {
            byte[] sub = new byte[maxBlockSize];
            // Full chunks fill the preallocated buffer; the final partial chunk gets an exactly
            // sized buffer below, so no zero padding is encrypted. For 300 input bytes: a 245-byte
            // chunk, then offSet 245 leaves 55.
            if (inputLen - offSet > maxBlockSize)
            {
                #region 大数组位数大于密钥位数时


                System.Array.Copy(valueBytes, offSet, sub, 0, maxBlockSize);

                // false selects PKCS#1 v1.5 padding rather than OAEP.
                encryptedData = rsa.Encrypt(sub, false);
                #endregion
            }
            else
            {
                sub = new byte[inputLen - offSet];
                System.Array.Copy(valueBytes, offSet, sub, 0, inputLen - offSet);

                encryptedData = rsa.Encrypt(sub, false);
            }

            ms.Write(encryptedData, 0, encryptedData.Length);
            i++;
            // offSet advances by whole chunks, so the loop ends once all input has been consumed.
            offSet = i * maxBlockSize;
        }
        cache = ms.ToArray();


        // The Base64 of the joined blocks is URL-escaped as UTF-8 before being returned.
        return WWW.EscapeURL(System.Convert.ToBase64String(cache), System.Text.Encoding.UTF8);
    }


    /// <summary>
    /// 异或(?)
    /// </summary>
    /// <param name="buf"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public static byte[] DoCrypt(byte[] buf, string password = "YOUR_CRYPT_PASSWORD")
    {
        // Works in place: each byte is XORed with the low 8 bits of the current password
        // character, then rotated right by that character's code mod 8, cycling through the
        // password. Byte 0x00 with code 65 gives 0x41, rotated right by 1 to 0xA0. A null buffer
        // returns null; an empty password throws on password[0].
        if (buf == null) {
            return null;
        }

        int j = 0;
        for (int i = 0; i < buf.Length; i++)
        {
            if (j >= password.Length)
            {
                j = 0;
            }

            byte tmp = (byte)(buf[i] ^ password[j]);
            int step = password[j] % 8;
            byte tmp1 = (byte)(tmp >> step);
            // When step is 0, the left shift by 8 leaves no bits after the byte cast, so the byte
            // is just the XOR result.
            byte tmp2 = (byte)(tmp << (8 - step));
            buf[i] = (byte)(tmp1 | tmp2);

            j++;
        }
        // The same array is returned, already modified.
        return buf;
    }


    /// <summary>
    /// 异或(?)
    /// </summary>
    /// <param name="buf"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public static byte[] UnCrypt(byte[] buf, string password = "YOUR_CRYPT_PASSWORD")
    {
        // Inverse of DoCrypt with the same password: it rotates left by the code mod 8 and then
        // XORs, undoing DoCrypt's steps in reverse order. 0xA0 with code 65 rotates back to 0x41
        // and XORs to 0x00. This also modifies buf in place.
        if (buf == null)
        {
            return null;
        }
        int j = 0;
        for (int i = 0; i < buf.Length; i++)
        {
            if (j >= password.Length)
            {
                j = 0;
            }

            int step = password[j] % 8;
            byte tmp = (byte)(buf[i] << step);
            byte tmp2 = (byte)(buf[i] >> (8 - step));
            byte tmp3 = (byte)(tmp | tmp2);
            buf[i] = (byte)(tmp3 ^ password[j]);

            j++;
        }
        return buf;
    }

    /// <summary>
    /// 初始化加密、解密运算符
    /// </summary>
    /// <param name="passStr">加密字符串</param>
    /// <param name="isEncryptType">加密|解密 true|false</param>
    public void InitPassFun(string passStr, bool isEncryptType)
    {
        // Null or empty input installs one shared no-op delegate for both directions, so both Get
        // methods return their input unchanged.
        if (string.IsNullOrEmpty(passStr))
        {
            computeEvents = delegate ()
            {

            };

            decryptEvents = computeEvents;
            encryptEvents = computeEvents;
            return;
        }

        // Each comma-separated step must contain '|' followed by an integer; otherwise indexing or
        // int.Parse throws. Unknown operators are skipped after their number is parsed.
        string[] valueStr = passStr.Split(',');

        // Clearing first means each call builds a fresh chain, which is then stored for only one
        // direction; the other direction keeps whatever chain it had before.
        computeEvents = null;

        for (int i = 0; i < valueStr.Length; i++)
        {
            string[] calValues = valueStr[i].Split('|');
            // val is declared inside the loop, so each delegate captures its own value rather than
            // the last one.
            int val = int.Parse(calValues[1]);

            switch (calValues[0])
            {
                case "*":
                    // Delegates run in the order they are added, so steps apply left to right on
                    // sum: '*|2,+|3' maps 4 to 11, while '+|3,*|2' maps 4 to 14.
                    computeEvents += delegate ()
                    {
                        sum = Mul(sum, val);
                    };

                    break;
                case "/":
                    computeEvents += delegate ()
                    {
                        // Integer division truncates toward zero, and a divisor of 0 throws when
                        // the chain runs, not while it is built.
                        sum = Div(sum, val);
                    };
                    break;
                case "-":
                    computeEvents += delegate ()
                    {
                        sum = Sub(sum, val);
                    };
                    break;
                case "+":
                    computeEvents += delegate ()
                    {
                        sum = Add(sum, val);
                    };
                    break;
                default:
                    break;
            }
        }
        if (isEncryptType)
        {
            encryptEvents = computeEvents;
        }
        else
        {
            decryptEvents = computeEvents;
        }
    }

    /// <summary>
    /// Seeds sum, runs the encrypt chain and returns what the chain left in sum; with no chain the
    /// input comes back as is. Arithmetic is unchecked, so overflow wraps.
    /// </summary>
    public int GetEncryptInt(int originalInt)
    {
        sum = originalInt;
        if (encryptEvents != null)
        {
            encryptEvents();
        }
        return sum;
    }

    /// <summary>
    /// Works like GetEncryptInt but with the decrypt chain; it undoes encryption only when that
    /// chain applies the inverse steps in reverse order.
    /// </summary>
    public int GetDecryptInt(int inputInt)
    {
        sum = inputInt;
        if (decryptEvents != null)
        {
            decryptEvents();
        }
        return sum;
    }

    private int Add(int a, int b)
    {
        return a + b;
    }

    private int Sub(int a, int b)
    {
        return a - b;
    }

    private int Mul(int a, int b)
    {
        return a * b;
    }

    private int Div(int a, int b)
    {
        return a / b;
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 本地保存字符串的编码：Encode 把文本编码（字节与 MD5(KEY) 循环异或后转 Base64），Decode 还原。
/// Decode 遇到不是 Encode 结果的字符串时原样返回
/// </summary>
public static class MD5Code
{
    private const string KEY = "MD5Code";

    private static byte[] mask;

    private static byte[] Mask
    {
        get
        {
            if (mask == null)
            {
                using (MD5 md5 = MD5.Create())
                {
                    mask = md5.ComputeHash(Encoding.UTF8.GetBytes(KEY));
                }
            }
            return mask;
        }
    }

    private static byte[] Xor(byte[] data)
    {
        byte[] m = Mask;
        byte[] result = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            result[i] = (byte)(data[i] ^ m[i % m.Length]);
        }
        return result;
    }

    public static string Encode(string text)
    {
        if (text == null) text = "";
        return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
    }

    public static string Decode(string code)
    {
        if (string.IsNullOrEmpty(code)) return "";
        try
        {
            return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(code)));
        }
        catch (FormatException)
        {
            return code;
        }
    }
}

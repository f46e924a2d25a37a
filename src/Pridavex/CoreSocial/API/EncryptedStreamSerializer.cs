using System;
using System.IO;
using System.Text;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;

sealed class EncryptedStreamSerializer : RequestSender
{
  private readonly RijndaelManaged rijndael;
  private readonly byte[] cryptoKey;

  public EncryptedStreamSerializer(string resourceName, Encoding contentEncoding, string contentType, LocalizedAsset localizedAsset) : base(resourceName, contentEncoding, contentType, localizedAsset)
  {
    rijndael = new RijndaelManaged();
    __nd1fd7aa473961668ef1dff28(string.IsNullOrEmpty(contentType) ? StringTable2.art(-582781507) : contentType);

    var networkCredential = LoadCredential(out cryptoKey);
    __nbe3dd805d82f64888d5bbbe6(networkCredential);
  }

  public EncryptedStreamSerializer(string resourceName, Encoding contentEncoding, string contentType, byte[] serializerSignature, NetworkCredential networkCredential, LocalizedAsset localizedAsset)
    : this(resourceName, contentEncoding, contentType, localizedAsset)
  {
    if (serializerSignature != null && serializerSignature.Length > 0 && networkCredential != null && !string.IsNullOrEmpty(networkCredential.UserName) && !string.IsNullOrEmpty(networkCredential.Password))
    {
      cryptoKey = serializerSignature;
      __nbe3dd805d82f64888d5bbbe6(networkCredential);
    }
  }

  internal static byte[] ReadResource(string resourceName)
  {
    byte[] buffer;
    using (Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
    {
      if (null == resourceStream || 0 == resourceStream.Length)
      {
        throw new InvalidOperationException(StringTable2.art(-582781541));
      }

      buffer = new byte[resourceStream.Length];
      resourceStream.Read(buffer, 0, buffer.Length);
    }

    return buffer;
  }

  public static NetworkCredential LoadCredential(out byte[] key)
  {
    return LoadCredential(out key, StringTable2.art(-582781628));
  }

  private static NetworkCredential LoadCredential(out byte[] key, string source)
  {
    byte[] data, aesBlob;
    byte[] firstResource = ReadResource(StringTable2.art(-582781635));
    byte[] secondResource = ReadResource(StringTable2.art(-582781715));
    string dummy = source.Substring(source.IndexOf(StringTable2.art(-582781792)) + 9);
    byte[] saltBytes = Encoding.UTF8.GetBytes(dummy);
    using (SHA1 sha1 = new SHA1Managed())
    {
      data = sha1.ComputeHash(firstResource);
      aesBlob = sha1.ComputeHash(secondResource);
      Array.Resize<byte>(ref data, 16);
      for (int i = 0; i < data.Length; i++)
      {
        data[i] = (byte)((Byte)(data[i] ^ (Byte)(saltBytes[i % saltBytes.Length]) >> 1) + dummy.Length);
      }
      for (int i = 0; i < aesBlob.Length; i++)
      {
        aesBlob[i] = (Byte)(aesBlob[i] ^ (Byte)saltBytes[(i + data[i % data.Length]) % saltBytes.Length]);
      }
    }
    Byte[] userBytes = new byte[aesBlob.Length + 1];
    Byte[] passwordBytes = new byte[aesBlob.Length];
    for (int n = 0; n < aesBlob.Length; n++)
    {
      userBytes[n] = (Byte)(((Byte)(aesBlob[n] + dummy.Length) + aesBlob[(n + 5) % aesBlob.Length]) ^ (Byte)46);
      passwordBytes[n] = (Byte)(((Byte)(aesBlob[(n + 3) % aesBlob.Length] + (Byte)(aesBlob[(n + 7) % aesBlob.Length] ^ (Byte)243)) + data[(n + 11) % data.Length]));
    }
    userBytes[aesBlob.Length] = (byte)(dummy.Length & 244);
    key = data;
    return new NetworkCredential(Convert.ToBase64String(userBytes), Convert.ToBase64String(passwordBytes));
  }

  protected override void WriteBody(Stream stream, byte[] bytes, int count)
  {
    if (count > bytes.Length)
    {
      throw new ArgumentOutOfRangeException(StringTable2.art(-582796013));
    }
    using (ICryptoTransform cryptoEncryptor = rijndael.CreateEncryptor(cryptoKey, cryptoKey))
    using (CryptoStream cryptoStream = new CryptoStream(stream, cryptoEncryptor, CryptoStreamMode.Write))
    {
      cryptoStream.Write(bytes, 0, count);
      cryptoStream.FlushFinalBlock();
    }
  }

  protected override byte[] ReadBytesFromStream(Stream stream, int count)
  {
    try
    {
      if (null != stream && stream.CanRead)
      {
        using (ICryptoTransform cryptoDecryptor = rijndael.CreateDecryptor(cryptoKey, cryptoKey))
        using (CryptoStream cryptoStream = new CryptoStream(stream, cryptoDecryptor, CryptoStreamMode.Read))
        using (BinaryReader binaryReader = new BinaryReader(cryptoStream))
        {
          return RequestSender.ReadBytes(binaryReader, count);
        }
      }
      return null;
    }
    catch (CryptographicException)
    {
      if (null != stream && stream.CanSeek)
      {
        stream.Position = 0L;
        return base.ReadBytesFromStream(stream, count);
      }
      return null;
    }
  }

  protected override string ReadTextFromStream(Stream stream, long count, Encoding contentEncoding)
  {
    try
    {
      if (null != stream && stream.CanRead)
      {
        using (ICryptoTransform cryptoDecryptor = rijndael.CreateDecryptor(cryptoKey, cryptoKey))
        using (CryptoStream cryptoStream = new CryptoStream(stream, cryptoDecryptor, CryptoStreamMode.Read))
        using (StreamReader streamReader = new StreamReader(cryptoStream, contentEncoding))
        {
          return RequestSender.ReadText(streamReader, count);
        }
      }
      return null;
    }
    catch (CryptographicException)
    {
      if (null != stream && stream.CanSeek)
      {
        stream.Position = 0L;
        return base.ReadTextFromStream(stream, count, contentEncoding);
      }
      return null;
    }
    catch (Exception)
    {
      return null;
    }
  }
}

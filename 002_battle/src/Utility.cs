using System;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Shared helpers: tick timeouts, UTC seconds, JSON reading, the hex and RSA encodings of the
/// backend's HTTP parameters, the develop MD5 signature, platform name and time/size texts.
/// </summary>
public static class Utility
{
    /// <summary>
    /// True once duration ms have passed since start. The difference is taken unchecked, so it
    /// stays right when Environment.TickCount wraps around between the two readings.
    /// </summary>
    public static bool IsTimeUp(this int now, int start, int duration)
    {
        return unchecked(now - start) >= duration;
    }

    /// <summary>
    /// Local UTC time in whole seconds since the Unix epoch, the unit of the server's utc fields.
    /// </summary>
    public static long GetUtcNow()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Reads JSON into T with Newtonsoft.Json (an object, array or dictionary, as T is declared).
    /// Invalid or empty content logs the error and returns false with the default value.
    /// </summary>
    public static bool TryFromJson<T>(string json, out T value)
    {
        object obj;
        bool result = TryFromJson(json, typeof(T), out obj);
        value = result ? (T)obj : default(T);
        return result;
    }

    public static bool TryFromJson(string json, Type type, out object value)
    {
        value = null;
        try
        {
            value = JsonConvert.DeserializeObject(json, type);
        }
        catch (Exception e)
        {
            Debugger.LogErrorFormat("Utility::TryFromJson，解析失败，type={0}，error={1}", type.Name, e.Message);
            return false;
        }
        return null != value;
    }

    /// <summary>
    /// The UTF-8 bytes of str as lowercase hex, two digits a byte: "ab" gives "6162".
    /// </summary>
    public static string Bin2Hex(string str)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        StringBuilder sb = new StringBuilder(bytes.Length * 2);
        for (int i = 0; i < bytes.Length; i++)
        {
            sb.Append(bytes[i].ToString("x2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Encrypts the UTF-8 bytes of text with the public key the backend sends (modulus and exponent
    /// as big-endian hex, e.g. exponent "010001"), PKCS#1 v1.5 padding, and returns Base64. A null
    /// text stays null, so a field that is not sent stays null in the JSON.
    /// </summary>
    public static string RSAEncryptToBase64(string modulus, string exponent, string text)
    {
        if (null == text)
        {
            return null;
        }
        using (RSA rsa = RSA.Create())
        {
            rsa.ImportParameters(new RSAParameters
            {
                Modulus = Hex2Bin(modulus),
                Exponent = Hex2Bin(exponent),
            });
            byte[] encrypted = rsa.Encrypt(Encoding.UTF8.GetBytes(text), RSAEncryptionPadding.Pkcs1);
            return Convert.ToBase64String(encrypted);
        }
    }

    static byte[] Hex2Bin(string hex)
    {
        // An odd digit count, e.g. "10001", is read with a leading zero.
        if (hex.Length % 2 != 0)
        {
            hex = "0" + hex;
        }
        return Convert.FromHexString(hex);
    }

    /// <summary>
    /// MD5 of the UTF-8 bytes of source as 32 uppercase hex digits.
    /// </summary>
    public static string MakeMD5(string source)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// The platform's folder and report name: Android, iOS, Windows, OSX or Linux; null for any
    /// other platform.
    /// </summary>
    public static string GetPlatformName()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                return "Windows";
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:
                return "OSX";
            case RuntimePlatform.LinuxPlayer:
            case RuntimePlatform.LinuxEditor:
                return "Linux";
        }
        return null;
    }

    /// <summary>
    /// Seconds as "mm:ss", minutes not capped: 75 gives "01:15", 3725 gives "62:05". A negative
    /// value (a past expiry) shows as "00:00".
    /// </summary>
    public static string TimeFormat(int seconds)
    {
        seconds = Math.Max(0, seconds);
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    /// <summary>
    /// Seconds as "hh:mm:ss", hours not capped: 3725 gives "01:02:05", two days "48:00:00". A
    /// negative value shows as "00:00:00".
    /// </summary>
    public static string LongTimeFormat(int seconds)
    {
        seconds = Math.Max(0, seconds);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    /// <summary>
    /// A byte count as "512B", "1.50KB" or "2.00MB".
    /// </summary>
    public static string B2KBOrMB(int bytes)
    {
        if (bytes < 1024)
        {
            return bytes + "B";
        }
        if (bytes < 1024 * 1024)
        {
            return (bytes / 1024f).ToString("F2") + "KB";
        }
        return (bytes / (1024f * 1024f)).ToString("F2") + "MB";
    }

    /// <summary>
    /// Assigns newValue unless it equals currentValue; returns whether it changed.
    /// </summary>
    public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
    {
        if ((null == currentValue && null == newValue) || (null != currentValue && currentValue.Equals(newValue)))
        {
            return false;
        }
        currentValue = newValue;
        return true;
    }

    /// <summary>
    /// A shallow copy of the array, so later changes to the source do not reach the copy; null
    /// stays null.
    /// </summary>
    public static T[] CopyArray<T>(T[] source)
    {
        if (null == source)
        {
            return null;
        }
        T[] copy = new T[source.Length];
        Array.Copy(source, copy, source.Length);
        return copy;
    }
}

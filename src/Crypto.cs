/// <summary>
/// Hashes a string's UTF-8 bytes with MD5 and returns the 16-byte digest as lowercase hexadecimal,
/// each byte padded to two digits, giving 32 characters.
/// </summary>
public class Crypto
{
public static string MD5(string input)
    {
        string ret = string.Empty;
        var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] inputBytes = new System.Text.UTF8Encoding().GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);
        for (var i = 0; i < hash.Length; i++)
        {
            ret += System.Convert.ToString(hash[i], 16).PadLeft(2, '0');
        }
        md5.Clear();
        return ret.PadLeft(32, '0');
    }
}
